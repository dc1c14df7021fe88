/*
 * Checks BatchLogger from the outside: which levels it reports as recorded, and what its report
 * contains when saved to a file or a stream, with or without BatchLogSaveOptions. The HTML checks
 * match the markup that the Aspose.Words stub's Document writes, where each text run is a styled
 * span on its paragraph's line.
 */
using Aspose.Words;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;

namespace ZenlaNia.Tests
{
	public class BatchLoggerTests
	{
		/// <summary>
		/// Each title is wrapped in &gt; and &lt; so it matches only a whole run of text. The array
		/// order is the order the sections must appear in the report.
		/// </summary>
		private static readonly string[] SectionTitles = { ">Batch Log Report<", ">Errors<", ">Warnings<", ">Information<", ">Verbose<", ">Log<" };

		/// <summary>
		/// Entries are recorded in the reverse of the section order, so a report in section order
		/// cannot simply follow the recording order.
		/// </summary>
		private static BatchLogger LoggerWithEveryLevel()
		{
			var logger = new BatchLogger();
			logger.Log("Log message");
			logger.Verbose("Verbose message", "Verbose description");
			logger.Information("Information message", "Information description");
			logger.Warning("Warning message", "Warning description");
			logger.Error("Error message", "Row {0} failed", 7);
			return logger;
		}
		/// <summary>
		/// A null options value picks the Save overload without options, so the default path is
		/// tested on its own. The bytes are decoded as UTF-8, as the stub writes them.
		/// </summary>
		private static string SaveToString(BatchLogger logger, BatchLogSaveOptions options = null)
		{
			using (var stream = new MemoryStream())
			{
				if (options == null)
				{
					logger.Save(stream);
				}
				else
				{
					logger.Save(stream, options);
				}

				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}
		/// <summary>
		/// Escaping makes quotes and braces match literally, and non-overlapping hits are counted.
		/// </summary>
		private static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

		#region Recording and saving
		[Fact]
		public void RecordedLevelsArePresent()
		{
			var logger = new BatchLogger();
			Assert.False(logger.HasAny);

			logger.Warning("Warning message", null);
			Assert.True(logger.HasAny && logger.HasWarnings);
			Assert.False(logger.HasErrors || logger.HasInformations || logger.HasVerboses || logger.HasLogs);

			logger = LoggerWithEveryLevel();
			Assert.True(logger.HasErrors && logger.HasWarnings && logger.HasInformations && logger.HasVerboses && logger.HasLogs);
		}
		[Fact]
		public void SaveToFileWritesHtmlReport()
		{
			var fileName = Path.GetTempFileName();
			LoggerWithEveryLevel().Save(fileName);
			var html = File.ReadAllText(fileName);
			File.Delete(fileName);

			var position = 0;
			foreach (var title in SectionTitles)
			{
				// Each title must come strictly after the previous one. A missing title gives -1
				// and fails.
				Assert.True(html.IndexOf(title) > position, title);
				position = html.IndexOf(title);
			}
			// The space after > means the message run begins with a space.
			Assert.Contains("> Error message<", html);
			Assert.Contains(">Warning description<", html);
			Assert.Equal(4, Count(html, "src=\"data:image/png;base64,iVBORw0KGgo"));
		}
		[Fact]
		public void SaveToStreamWritesSameReport()
		{
			var fileName = Path.GetTempFileName();
			LoggerWithEveryLevel().Save(fileName);

			// Two separate loggers with the same entries must give the same text through either
			// Save path.
			Assert.Equal(File.ReadAllText(fileName), SaveToString(LoggerWithEveryLevel()));
			File.Delete(fileName);
		}
		[Fact]
		public void SaveOptionsChooseLevelsColoursAndFormat()
		{
			var logger = LoggerWithEveryLevel();

			var withoutWarnings = SaveToString(logger, new BatchLogSaveOptions { IncludeWarnings = false });
			// No "Warning" anywhere means the entries of that level are left out, not just the
			// heading.
			Assert.DoesNotContain("Warning", withoutWarnings);
			Assert.Contains(">Errors<", withoutWarnings);

			var green = SaveToString(logger, new BatchLogSaveOptions { ColorScheme = new ColorScheme(Color.FromArgb(0x12, 0x80, 0x34)) });
			// The bytes 0x12, 0x80 and 0x34 print as 128034. They must appear once for each of the
			// six titles.
			Assert.Equal(SectionTitles.Length, Count(green, "color:#128034"));

			var text = SaveToString(logger, new BatchLogSaveOptions { Format = SaveFormat.Text });
			// No < at all means the text format carries no markup.
			Assert.DoesNotContain("<", text);
			Assert.Contains("Batch Log Report", text);
			Assert.Contains("Row 7 failed", text);
		}
		[Fact]
		public void ResetStartsNewReport()
		{
			var logger = LoggerWithEveryLevel();
			SaveToString(logger);
			logger.Reset();
			logger.Information("After reset", null);

			var html = SaveToString(logger);
			Assert.False(logger.HasErrors);
			Assert.DoesNotContain("Error message", html);
			Assert.Contains("> After reset<", html);
		}
		#endregion

		#region Rules
		[Fact]
		public void EntryTextIsFormattedOnlyWithArgumentsAndEmptyPartsAreLeftOut()
		{
			var logger = new BatchLogger();
			logger.Error("Error message", "Row {0} failed", 7);
			logger.Warning("Warning message", "Keeps {braces}");
			logger.Information("", "Description only");
			logger.Verbose("Message only", "");

			var html = SaveToString(logger);
			Assert.Contains(">Row 7 failed<", html);
			// With no arguments the text is not passed to String.Format, which would throw on
			// "{braces}".
			Assert.Contains(">Keeps {braces}<", html);
			// A run holding only a space, or an empty run, would mean an empty message or
			// description was still written.
			Assert.DoesNotContain("> </span>", html);
			Assert.DoesNotContain("\"></span>", html);
		}
		[Fact]
		public void HighlightedLogMessageIsRedAndIndented()
		{
			var logger = new BatchLogger();
			logger.Log("Highlighted", highlight: true);
			logger.Log("Plain");

			var html = SaveToString(logger);
			// [^\n]* keeps the match inside one paragraph line. Both entries are indented 2pt, and
			// only the colour tells them apart.
			Assert.Matches("<p style=\"margin-left:2pt;[^\n]*color:#FF0000;[^\n]*> Highlighted<", html);
			Assert.Matches("<p style=\"margin-left:2pt;[^\n]*color:#000000;[^\n]*> Plain<", html);
		}
		[Fact]
		public void SavingTwiceWritesReportOnce()
		{
			var logger = LoggerWithEveryLevel();
			var first = SaveToString(logger, new BatchLogSaveOptions());

			// Saving twice must not add the report again, so it holds one Errors section.
			Assert.Equal(first, SaveToString(logger));
			Assert.Equal(1, Count(first, ">Errors<"));
		}
		#endregion
	}
}
