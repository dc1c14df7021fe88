/*
 * Builder formatting styles and the severity levels that group entries.
 */
namespace ZenlaNia.Logging
{
	public enum BatchLogStyle
	{
		Header1,
		Header2,
		Message,
		Message_Highlighted,
		Description
	}
	public enum LogLevel
	{
		Error,
		Information,
		Log,
		Verbose,
		Warning
	}
}
