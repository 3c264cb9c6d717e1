/*
 * Tests evenness by the lowest bit, so negatives work: -4 is even, -3 odd.
 */
namespace Extensions
{
	public static class IntExtensions
	{
		public static bool IsEven (this int value)
		{
			return (value & 1) == 0;
		}
	}
}
