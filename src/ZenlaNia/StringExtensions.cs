using System.Globalization;

namespace ZenlaNia
{
	public static class StringExtensions
	{
		/// <summary>
		/// Fills the placeholders of the format string from the arguments, as String.Format does.
		/// </summary>
		public static string FormatString(this string format, params object[] args) => string.Format(CultureInfo.CurrentCulture, format, args);
	}
}
