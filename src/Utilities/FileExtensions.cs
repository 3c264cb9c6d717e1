/*
 * Opens an Explorer window on a file's folder with the file selected, by turning the path into a
 * shell item ID list and passing it to SHOpenFolderAndSelectItems.
 */
using System;
using System.Runtime.InteropServices;


namespace Utilities
{
	public static class FileExtensions
	{
		[DllImport ("shell32.dll")]
		private static extern void ILFree (IntPtr pidl);
		[DllImport ("shell32.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
		private static extern IntPtr ILCreateFromPathW (string pszPath);
		[DllImport ("shell32.dll")]
		private static extern int SHOpenFolderAndSelectItems (IntPtr pidlFolder, uint cidl, IntPtr apidl, uint dwFlags);

		public static void OpenInExplorer (this string fileFullPath)
		{
			IntPtr pidl = ILCreateFromPathW (fileFullPath);
			if (pidl == IntPtr.Zero) {
				throw new ArgumentNullException ("ILCreateFromPathW: return null");
			}

			// With a cidl of zero, the pidl names the item to select. A failed HRESULT becomes an
			// exception, and finally frees the ID list either way.
			try {
				Marshal.ThrowExceptionForHR (SHOpenFolderAndSelectItems (pidl, 0, IntPtr.Zero, 0));
			} finally {
				ILFree (pidl);
			}
		}
	}
}
