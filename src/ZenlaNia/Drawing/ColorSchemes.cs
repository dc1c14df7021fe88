using System.Drawing;

namespace ZenlaNia.Drawing
{
	/// <summary>
	/// The schemes the library ships; Blue is the default of a report.
	/// </summary>
	public static class ColorSchemes
	{
		public static ColorScheme Blue { get; } = new ColorScheme(Color.FromArgb(0x1F, 0x3A, 0x68));
	}
}
