namespace Utilities
{
	/// <summary>
	/// A value with the text shown for it in a list control.
	/// </summary>
	public class ValueString<T>
	{
		public T Value { get; }
		public string Display { get; }

		public ValueString (T value, string display)
		{
			Value = value;
			Display = display;
		}
	}
}
