// A stand-in for the paid Aspose.Words: only the members that ZenlaNia.Logging calls.
namespace Aspose.Words
{
	public enum BreakType
	{
		LineBreak,
		ParagraphBreak
	}
	public enum ParagraphAlignment
	{
		Left
	}
	public enum SaveFormat
	{
		Html,
		Text
	}
}
