namespace Utilities
{
	public static class FileSizeString
	{
		/// <summary>
		/// 1536 gives "1.50 KB"; sizes below 1 KB are shown in bytes.
		/// </summary>
		public static string GetString (this int size)
		{
			if (size < 1024) {
				return size + " B";
			}
			if (size < 1024 * 1024) {
				return (size / 1024.0).ToString ("0.00") + " KB";
			}
			return (size / (1024.0 * 1024.0)).ToString ("0.00") + " MB";
		}

		/// <summary>
		/// 1536 gives "1.50 KB (1,536 Bytes)".
		/// </summary>
		public static string GetDetailString (int size)
		{
			return string.Format ("{0} ({1:N0} Bytes)", size.GetString (), size);
		}
	}
}
