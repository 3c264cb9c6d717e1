namespace Utilities
{
	/// <summary>
	/// GB2312 takes one byte for an ASCII character and two for a Chinese one.
	/// </summary>
	public static class GB2312
	{
		public static int CharLength (char c)
		{
			return c < 0x80 ? 1 : 2;
		}

		/// <summary>
		/// Byte length of text without the selected range, which a key press would replace.
		/// </summary>
		public static int StringLength (string text, int selectionStart, int selectionLength)
		{
			int length = 0;
			for (int i = 0; i < text.Length; i++) {
				if (i < selectionStart || i >= selectionStart + selectionLength) {
					length += CharLength (text [i]);
				}
			}
			return length;
		}
	}
}
