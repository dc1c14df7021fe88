using System.Drawing;

namespace ZenlaNia.Drawing
{
	/// <summary>
	/// The colours a report is drawn in; DarkDark colours the header text.
	/// </summary>
	public class ColorScheme
	{
		public ColorScheme(Color darkDark)
		{
			DarkDark = darkDark;
		}

		public Color DarkDark { get; private set; }
	}
}
