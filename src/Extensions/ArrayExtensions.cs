/*
 * Small helpers that fill arrays, clone arrays while letting null pass through, and compare string
 * ranges character by character.
 */
namespace Extensions
{
	public static class ArrayExtensions
	{
		public static void Fill<T> (this T[] array, T value)
		{
			int count = array.Length;
			for (int i = 0; i < count; i++) {
				array [i] = value;
			}
		}

		/// <summary>
		/// Writes indices startIndex to startIndex + count - 1 with no range check, so an index
		/// past the end throws IndexOutOfRangeException and a count of zero or less writes nothing.
		/// </summary>
		public static void Fill<T> (this T[] array, T value, int startIndex, int count)
		{
			for (int i = startIndex; i < startIndex + count; i++) {
				array [i] = value;
			}
		}

		public static char[] NullableClone (this char[] array)
		{
			if (array != null) {
				array = (char[])array.Clone ();
			}
			return array;
		}

		public static byte[] NullableClone (this byte[] array)
		{
			if (array != null) {
				array = (byte[])array.Clone ();
			}
			return array;
		}

		/// <summary>
		/// A len of zero or less returns true.
		/// </summary>
		public static bool memcmp (string src, int srcIdx, string des, int desIdx, int len)
		{
			for (int i = 0; i < len; i++) {
				if (src [srcIdx + i] != des [desIdx + i]) {
					return false;
				}
			}
			return true;
		}
	}
}
