// A stand-in for the paid Aspose.Words: only the members that ZenlaNia.Logging calls.
namespace Aspose.Words.Saving
{
	/// <summary>
	/// Tells Document.Save which format to write.
	/// </summary>
	public class SaveOptions
	{
		internal SaveOptions(SaveFormat saveFormat)
		{
			SaveFormat = saveFormat;
		}

		internal SaveFormat SaveFormat { get; private set; }

		public static SaveOptions CreateSaveOptions(SaveFormat saveFormat) => new SaveOptions(saveFormat);
	}
	public class HtmlSaveOptions : SaveOptions
	{
		public HtmlSaveOptions(SaveFormat saveFormat)
			: base(saveFormat)
		{
		}

		/// <summary>
		/// When set, images go into the page as PNG data; otherwise they are left out.
		/// </summary>
		public bool ExportImagesAsBase64 { get; set; }
	}
}
