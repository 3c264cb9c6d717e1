/*
 * Halts a timer by setting its due time and period to infinite, without disposing it.
 */
using System.Threading;


namespace Extensions
{
	public static class ThreadingExtensions
	{
		public static bool Stop (this Timer timer)
		{
			return timer.Change (Timeout.Infinite, Timeout.Infinite);
		}
	}
}
