namespace Utilities
{
	public static class ByteConvertor
	{
		/// <summary>
		/// Little-endian, as BitConverter reads it back on x86.
		/// </summary>
		public static void GetBytesTo (uint value, byte[] buf, int startIndex)
		{
			for (int i = 0; i < 4; i++) {
				buf [startIndex + i] = (byte)(value >> (8 * i));
			}
		}
	}
}
