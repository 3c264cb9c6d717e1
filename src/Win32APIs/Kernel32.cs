using System.Runtime.InteropServices;


namespace Win32APIs
{
	public static class Kernel32
	{
		/// <summary>
		/// -1 (ATTACH_PARENT_PROCESS) attaches to the console of the parent process.
		/// </summary>
		[DllImport ("kernel32.dll")]
		public static extern bool AttachConsole (int dwProcessId);
	}
}

namespace Win32APIs.SetupApi
{
}
