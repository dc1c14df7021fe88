/*
 * Collects log entries in memory and renders them into an Aspose.Words document when saved. The
 * Error, Warning, Information, Verbose and Log methods only append entries. Save clears the
 * document, rebuilds it section by section from the entries and writes it in the format the
 * options select. Before any text is written, a style sets the builder's paragraph and font, and
 * level icons are decoded once into shared bitmaps. Reset discards both entries and document.
 */
using Aspose.Words;
using Aspose.Words.Saving;
using SkiaSharp;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using Strings = ZenlaNia.Resources.Strings;
using Icons = ZenlaNia.Resources.Icons;

namespace ZenlaNia.Logging
{
	public class BatchLogger
	{
		#region Variables
		/// <summary>
		/// Entries are kept in logging order, and each report section keeps this order within its
		/// level.
		/// </summary>
		private System.Collections.Generic.List<BatchLogEntry> _logEntries;
		#endregion

		#region Constructors
		public BatchLogger()
		{
			Document = new Document();
			_logEntries = new System.Collections.Generic.List<BatchLogEntry>();
		}
		#endregion

		#region Properties

		/// <summary>
		/// On first use, the embedded image is written as PNG into memory and decoded into a
		/// SkiaSharp bitmap. The rewind is needed because saving leaves the stream at its end. The
		/// other icons repeat this round trip.
		/// </summary>
		public static SKBitmap ErrorIcon => LazyInitializer.EnsureInitialized(ref  _errorIcon, () =>
		{
			using (var stream = new MemoryStream())
			{
				Icons.Error.Save(stream, ImageFormat.Png);
				stream.Seek(0, SeekOrigin.Begin);
				return SKBitmap.Decode(stream);
			}
		});
		private static SKBitmap _errorIcon;

		public static SKBitmap WarningIcon => LazyInitializer.EnsureInitialized(ref  _warningIcon, () =>
		{
			using (var stream = new MemoryStream())
			{
				Icons.Warning.Save(stream, ImageFormat.Png);
				stream.Seek(0, SeekOrigin.Begin);
				return SKBitmap.Decode(stream);
			}
		});
		private static SKBitmap _warningIcon;

		public static SKBitmap InformationIcon => LazyInitializer.EnsureInitialized(ref  _informationIcon, () =>
		{
			using (var stream = new MemoryStream())
			{
				Icons.Information.Save(stream, ImageFormat.Png);
				stream.Seek(0, SeekOrigin.Begin);
				return SKBitmap.Decode(stream);
			}
		});
		private static SKBitmap _informationIcon;
		
		public static SKBitmap VerboseIcon => LazyInitializer.EnsureInitialized(ref  _verboseIcon, () =>
		{
			using (var stream = new MemoryStream())
			{
				Icons.Verbose.Save(stream, ImageFormat.Png);
				stream.Seek(0, SeekOrigin.Begin);
				return SKBitmap.Decode(stream);
			}
		});
		private static SKBitmap _verboseIcon;

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public Document Document { get; private set; }
		/// <summary>
		/// HasAny is true once an entry of any level exists. Each level check is true when at least
		/// one entry has that level.
		/// </summary>
		public bool HasAny => _logEntries.Any();
		public bool HasErrors => _logEntries.Any() && _logEntries.Any(le => le.Level == LogLevel.Error);
		public bool HasLogs => _logEntries.Any() && _logEntries.Any(le => le.Level == LogLevel.Log);
		public bool HasInformations => _logEntries.Any() && _logEntries.Any(le => le.Level == LogLevel.Information);
		public bool HasVerboses => _logEntries.Any() && _logEntries.Any(le => le.Level == LogLevel.Verbose);
		public bool HasWarnings => _logEntries.Any() && _logEntries.Any(le => le.Level == LogLevel.Warning);
		#endregion

		#region Methods
		/// <summary>
		/// Sets the paragraph layout, then the font. Both apply only to text written afterwards, so
		/// this must run before the text.
		/// </summary>
		private void ActivateBatchLogStyle(DocumentBuilder builder, BatchLogStyle style, BatchLogSaveOptions options)
		{
			DefineBuilderParagraphFormat(builder, style);
			DefineBuilderFont(builder, options, style);
		}
		private void AddLogEntriesToDocument(BatchLogSaveOptions options)
		{
			// Clearing first lets Save run repeatedly without duplicating content, because every
			// save rebuilds from all entries.
			Document.RemoveAllChildren();

			var builder = new DocumentBuilder(Document);

			#region Header
			ActivateBatchLogStyle(builder,BatchLogStyle.Header1,options);
			this.WriteLineWithBreaks(builder, Strings.BatchLogger_Header, BreakType.LineBreak,preBreak:true);
			#endregion

			#region Errors
			// Sections come in a fixed order: errors, warnings, informations, verboses, then log.
			// Each appears only when enabled in the options and holding at least one entry, so a
			// disabled or empty level leaves no heading.
			if (options.IncludeErrors && HasErrors)
			{
				ActivateBatchLogStyle(builder,BatchLogStyle.Header2,options);
				this.WriteLineWithBreaks(builder, Strings.BatchLogger_Errors, BreakType.LineBreak,preBreak:false);


				// Each error gets a 15 by 15 icon, its text and a line break. This section closes
				// with a paragraph break, while the other sections end with a single line break.
				foreach (var logEntry in _logEntries.Where(le => le.Level == LogLevel.Error).ToList())
				{
					builder.InsertImage(ErrorIcon, 15, 15);
					AddLogEntryToDocument(builder, logEntry,options);
					builder.InsertBreak(BreakType.LineBreak);
				}

				builder.InsertBreak(BreakType.ParagraphBreak);
			}
			#endregion

			#region Warnings
			if (options.IncludeWarnings && HasWarnings)
			{
				ActivateBatchLogStyle(builder,BatchLogStyle.Header2,options);
				WriteLineWithBreaks(builder, Strings.BatchLogger_Warnings, BreakType.LineBreak,preBreak:false);

				foreach (var logEntry in _logEntries.Where(le => le.Level == LogLevel.Warning).ToList())
				{
					builder.InsertImage(WarningIcon, 15, 15);
					AddLogEntryToDocument(builder, logEntry,options);
				}

				builder.InsertBreak(BreakType.LineBreak);
			}
			#endregion

			#region Informations
			if (options.IncludeInformations && HasInformations)
			{
				ActivateBatchLogStyle(builder,BatchLogStyle.Header2,options);
				WriteLineWithBreaks(builder, Strings.BatchLogger_Informations, BreakType.LineBreak,preBreak:false);

				foreach (var logEntry in _logEntries.Where(le => le.Level == LogLevel.Information).ToList())
				{
					builder.InsertImage(InformationIcon, 15, 15);
					AddLogEntryToDocument(builder, logEntry,options);
				}

				builder.InsertBreak(BreakType.LineBreak);
			}
			#endregion

			#region Verboses
			if (options.IncludeVerboses && HasVerboses)
			{
				ActivateBatchLogStyle(builder,BatchLogStyle.Header2,options);
				WriteLineWithBreaks(builder, Strings.BatchLogger_Verboses, BreakType.LineBreak,preBreak:false);

				foreach (var logEntry in _logEntries.Where(le => le.Level == LogLevel.Verbose).ToList())
				{
					builder.InsertImage(VerboseIcon, 15, 15);
					AddLogEntryToDocument(builder, logEntry,options);
				}

				builder.InsertBreak(BreakType.LineBreak);
			}
			#endregion

			#region Log
			if (options.IncludeLogs && HasLogs)
			{
				ActivateBatchLogStyle(builder,BatchLogStyle.Header2,options);
				WriteLineWithBreaks(builder, Strings.BatchLogger_Log, BreakType.LineBreak,preBreak:false);

				foreach (var logEntry in _logEntries.Where(le => le.Level == LogLevel.Log).ToList())
				{
					// Log entries are written without an icon.
					AddLogEntryToDocument(builder, logEntry,options);
				}

				builder.InsertBreak(BreakType.LineBreak);
			}
			#endregion
		}
		/// <summary>
		/// Writes a message paragraph, then an optional description paragraph. An entry with
		/// neither writes nothing, though the caller may already have placed its icon.
		/// </summary>
		private void AddLogEntryToDocument(DocumentBuilder builder,BatchLogEntry logEntry,BatchLogSaveOptions options)
		{
			if(!String.IsNullOrEmpty(logEntry.Message))
			{
				if(logEntry.Highlight)
				{
					ActivateBatchLogStyle(builder,BatchLogStyle.Message_Highlighted,options);
				}
				else
				{
					ActivateBatchLogStyle(builder,BatchLogStyle.Message,options);
				}
				
				// The leading space separates the message from the icon inserted just before it.
				builder.Write($" {logEntry.Message}");
				builder.InsertBreak(BreakType.ParagraphBreak);
			}

			if(!String.IsNullOrEmpty(logEntry.Description))
			{
				ActivateBatchLogStyle(builder,BatchLogStyle.Description,options);
				
				// Without arguments the description is written verbatim, so text is never run
				// through FormatString when there is nothing to insert.
				if(logEntry.Args == null || !logEntry.Args.Any())
				{
					builder.Writeln(logEntry.Description);
				}
				else
				{
					builder.Writeln(logEntry.Description.FormatString(logEntry.Args));
				}
			}
		}
		/// <summary>
		/// HTML output embeds the icons as base64 inside the page, so a saved file needs no
		/// separate image files. Other formats use the library's default options for that format.
		/// </summary>
		private SaveOptions BatchLogSaveOptionToSaveOptions(BatchLogSaveOptions options)
		{
			if (options.Format == SaveFormat.Html)
			{
				return new HtmlSaveOptions(SaveFormat.Html) { ExportImagesAsBase64 = true };
			}

			return SaveOptions.CreateSaveOptions(options.Format);
		}
		private void DefineBuilderFont(DocumentBuilder builder,BatchLogSaveOptions options, BatchLogStyle style)
		{
			Aspose.Words.Font font = builder.Font;

			// The font name is set before the switch, so it changes even for a style with no case.
			font.Name = "Segoe UI";

			// Headers take the scheme's DarkDark colour at sizes 14 and 12 in bold. Message,
			// highlighted message and description share size 11 and differ only in colour and
			// italics.
			switch (style)
			{
				case BatchLogStyle.Header1:
					font.Color = options.ColorScheme.DarkDark;
					font.Size = 14;
					font.Bold = true;
					font.Italic = false;
					break;
				case BatchLogStyle.Header2:
					font.Color = options.ColorScheme.DarkDark;
					font.Size = 12;
					font.Bold = true;
					font.Italic = false;
					break;
				case BatchLogStyle.Message:
					font.Color = Color.Black;
					font.Size = 11;
					font.Bold = false;
					font.Italic = false;
					break;
				case BatchLogStyle.Message_Highlighted:
					font.Color = Color.Red;
					font.Size = 11;
					font.Bold = false;
					font.Italic = false;
					break;
				case BatchLogStyle.Description:
					font.Color = Color.Black;
					font.Size = 11;
					font.Bold = false;
					font.Italic = true;
					break;
				default:
					return;
			}
		}
		private void DefineBuilderParagraphFormat(DocumentBuilder builder, BatchLogStyle style)
		{
			ParagraphFormat paragraphFormat = builder.ParagraphFormat;
			
			paragraphFormat.Alignment = ParagraphAlignment.Left;

			// Indents nest text under headings: headers at 0, messages at 2 and descriptions at
			// 18, so a description sits below its message.
			switch (style)
			{
				case BatchLogStyle.Header1:
					paragraphFormat.LeftIndent = 0;
					break;
				case BatchLogStyle.Header2:
					paragraphFormat.LeftIndent = 0;
					break;
				case BatchLogStyle.Message:
				case BatchLogStyle.Message_Highlighted:
					paragraphFormat.LeftIndent = 2;
					break;
				case BatchLogStyle.Description:
					paragraphFormat.LeftIndent = 18;
					break;
				default:
					return;
			}
		}
		/// <summary>
		/// With no extra arguments, params yields an empty array, which AddLogEntryToDocument
		/// treats like null.
		/// </summary>
		public void Error(string message, string description, params object[] args) => _logEntries.Add(new BatchLogEntry(message, description, LogLevel.Error, args));
		/// <summary>
		/// Log entries carry a null description, so only their message and highlight flag reach the
		/// report.
		/// </summary>
		public void Log(string message, bool highlight = false, params object[] args ) => _logEntries.Add(new BatchLogEntry(message, null, LogLevel.Log, args) {Highlight = highlight});
		public void Information(string message, string description, params object[] args) => _logEntries.Add(new BatchLogEntry(message, description, LogLevel.Information, args));
		public void Reset()
		{
			Document = new Document();
			_logEntries = new System.Collections.Generic.List<BatchLogEntry>();
		}
		public void Save(string fileName)
		{
			Save(fileName, new BatchLogSaveOptions());
		}
		/// <summary>
		/// Rebuilds the document from all current entries before writing, so entries logged after
		/// an earlier save are included.
		/// </summary>
		public void Save(string fileName, BatchLogSaveOptions options)
		{
			AddLogEntriesToDocument(options);	

			Document.Save(fileName, BatchLogSaveOptionToSaveOptions(options));
		}
		public void Save(Stream stream)
		{
			Save(stream, new BatchLogSaveOptions());
		}
		public void Save(Stream stream, BatchLogSaveOptions options)
		{
			AddLogEntriesToDocument(options);

			Document.Save(stream, BatchLogSaveOptionToSaveOptions(options));
		}
		public void Verbose(string message, string description, params object[] args) => _logEntries.Add(new BatchLogEntry(message, description, LogLevel.Verbose, args));
		public void Warning(string message, string description, params object[] args) => _logEntries.Add(new BatchLogEntry(message, description, LogLevel.Warning, args));
		/// <summary>
		/// Writes the text as its own paragraph, optionally framed by a break before and after. The
		/// default is a paragraph break, but every caller here passes a line break.
		/// </summary>
		private void WriteLineWithBreaks(DocumentBuilder builder, string text, BreakType breakType = BreakType.ParagraphBreak, bool preBreak = true, bool postBreak = true)
		{
			if (preBreak)
			{
				builder.InsertBreak(breakType);
			}

			builder.Writeln(text);

			if (postBreak)
			{
				builder.InsertBreak(breakType);
			}
		}
		#endregion
	}
}
