// A stand-in for the paid Aspose.Words: only the members that ZenlaNia.Logging calls.
using Aspose.Words.Saving;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Aspose.Words
{
	/// <summary>
	/// Paragraphs of text runs, line breaks and images, saved as an HTML page or as plain text.
	/// </summary>
	public class Document
	{
		internal List<Paragraph> Paragraphs { get; } = new List<Paragraph>();

		public void RemoveAllChildren() => Paragraphs.Clear();
		public void Save(string fileName, SaveOptions saveOptions)
		{
			using (var stream = File.Create(fileName))
			{
				Save(stream, saveOptions);
			}
		}
		/// <summary>
		/// Writes UTF-8 and leaves the stream open.
		/// </summary>
		public void Save(Stream stream, SaveOptions saveOptions)
		{
			using (var writer = new StreamWriter(stream, new UTF8Encoding(false), 4096, leaveOpen: true))
			{
				if (saveOptions.SaveFormat == SaveFormat.Html)
				{
					WriteHtml(writer, (saveOptions as HtmlSaveOptions)?.ExportImagesAsBase64 == true);
				}
				else
				{
					WriteText(writer);
				}
			}
		}
		private void WriteHtml(TextWriter writer, bool imagesAsBase64)
		{
			writer.WriteLine("<!DOCTYPE html>\n<html>\n<head><meta charset=\"utf-8\"></head>\n<body>");

			foreach (var paragraph in Paragraphs)
			{
				writer.Write(FormattableString.Invariant($"<p style=\"margin-left:{paragraph.LeftIndent}pt;text-align:{paragraph.Alignment.ToString().ToLowerInvariant()}\">"));

				foreach (var node in paragraph.Nodes)
				{
					switch (node)
					{
						case Run run:
							var font = run.Font;
							writer.Write(FormattableString.Invariant($"<span style=\"font-family:'{WebUtility.HtmlEncode(font.Name)}';font-size:{font.Size}pt;color:#{font.Color.R:X2}{font.Color.G:X2}{font.Color.B:X2};font-weight:{(font.Bold ? "bold" : "normal")};font-style:{(font.Italic ? "italic" : "normal")}\">"));
							writer.Write($"{WebUtility.HtmlEncode(run.Text)}</span>");
							break;
						// In this stub an image is dropped from the page when ExportImagesAsBase64
						// is off, whereas Aspose.Words then saves each image as a separate file
						// and links to it.
						case Image image when imagesAsBase64:
							writer.Write(FormattableString.Invariant($"<img style=\"width:{image.Width}pt;height:{image.Height}pt\" src=\"data:image/png;base64,{Convert.ToBase64String(image.Png)}\">"));
							break;
						case BreakType.LineBreak:
							writer.Write("<br>");
							break;
					}
				}

				writer.WriteLine("</p>");
			}

			writer.WriteLine("</body>\n</html>");
		}
		private void WriteText(TextWriter writer)
		{
			foreach (var paragraph in Paragraphs)
			{
				foreach (var node in paragraph.Nodes)
				{
					if (node is Run run)
					{
						writer.Write(run.Text);
					}
					else if (node is BreakType)
					{
						writer.WriteLine();
					}
				}

				writer.WriteLine();
			}
		}
	}
	internal class Paragraph
	{
		public ParagraphAlignment Alignment { get; set; }
		public double LeftIndent { get; set; }
		/// <summary>
		/// Runs, images and line breaks in the order they were written.
		/// </summary>
		public List<object> Nodes { get; } = new List<object>();
	}
	internal class Run
	{
		public Font Font { get; set; }
		public string Text { get; set; }
	}
	internal class Image
	{
		public double Height { get; set; }
		public byte[] Png { get; set; }
		public double Width { get; set; }
	}
}
