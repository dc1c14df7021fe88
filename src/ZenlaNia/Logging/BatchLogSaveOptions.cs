/*
 * Chooses the output format, colour scheme and which severity sections appear in a saved batch
 * log. The defaults are HTML, the blue scheme and every section included.
 */
using Aspose.Words;
using ZenlaNia.Drawing;

namespace ZenlaNia.Logging
{
	public class BatchLogSaveOptions
	{	
		public BatchLogSaveOptions()
		{			
			Format = SaveFormat.Html;
			IncludeWarnings = IncludeVerboses = IncludeLogs = IncludeInformations = IncludeErrors = true;
			ColorScheme = ColorSchemes.Blue;
		}

		public ColorScheme ColorScheme { get; set; }
		public SaveFormat Format { get; set; }
		public bool IncludeErrors { get; set; }
		public bool IncludeLogs { get; set; }
		public bool IncludeInformations { get; set; }
		public bool IncludeVerboses { get; set; }
		public bool IncludeWarnings { get; set; }
	}
}
