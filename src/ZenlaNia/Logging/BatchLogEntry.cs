/*
 * Holds one batch log entry: its message, optional description, level and format arguments. Only
 * the highlight flag can change after construction.
 */
using System.Linq;

namespace ZenlaNia.Logging
{
	public class BatchLogEntry
	{
		public BatchLogEntry(string message, string description, LogLevel level)
		{
			Message = message;
			Description = description;
			Level = level;
			// Args starts as an empty array rather than null.
			Args = Enumerable.Empty<object>().ToArray();
			Highlight = false;
		}

		public BatchLogEntry(string message, string description, LogLevel level, object[] args)
			:this(message,description,level)
		{
			Args = args;
		}
		
		public object[] Args { get; private set; } 
		public string Description { get; private set; }
		/// <summary>
		/// BatchLogger renders a highlighted message in red instead of black.
		/// </summary>
		public bool Highlight { get; set; }
		public LogLevel Level { get; private set; }
		public string Message { get; private set; }
	}
}
