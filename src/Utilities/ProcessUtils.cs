/*
 * Finds another running process with this program's process name, and declares two user32 calls
 * for showing a window and bringing it to the front.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;


namespace Utilities
{
	public static class ProcessUtils
	{
		public enum ShowWindowCmd
		{
			SW_SHOWNORMAL = 1,
		}

		[DllImport ("user32.dll")]
		public static extern bool ShowWindowAsync (IntPtr hWnd, ShowWindowCmd nCmdShow);
		[DllImport ("user32.dll")]
		public static extern bool SetForegroundWindow (IntPtr hWnd);

		/// <summary>
		/// Another running process of this program, or null.
		/// </summary>
		public static Process GetRunningProcess ()
		{
			var current = Process.GetCurrentProcess ();
			foreach (var process in Process.GetProcessesByName (current.ProcessName)) {
				// The current process is skipped by Id; when there are several others, whichever
				// the system lists first is returned.
				if (process.Id != current.Id) {
					return process;
				}
			}
			return null;
		}
	}
}
