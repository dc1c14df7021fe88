// A stand-in for the paid Aspose.Words: only the members that ZenlaNia.Logging calls.
using SkiaSharp;
using System.Drawing;

namespace Aspose.Words
{
	/// <summary>
	/// Writes at the end of the document, with the current font, into the current paragraph.
	/// </summary>
	public class DocumentBuilder
	{
		private readonly Document _document;

		public DocumentBuilder(Document document)
		{
			_document = document;
			Font = new Font();
			ParagraphFormat = new ParagraphFormat(this);
		}

		public Font Font { get; private set; }
		public ParagraphFormat ParagraphFormat { get; private set; }

		/// <summary>
		/// The last paragraph of the document; one is started where there is none.
		/// </summary>
		internal Paragraph Paragraph
		{
			get
			{
				if (_document.Paragraphs.Count == 0)
				{
					_document.Paragraphs.Add(new Paragraph());
				}

				return _document.Paragraphs[_document.Paragraphs.Count - 1];
			}
		}

		/// <summary>
		/// A paragraph break starts a new paragraph in the current paragraph's format.
		/// </summary>
		public void InsertBreak(BreakType breakType)
		{
			var current = Paragraph;

			if (breakType == BreakType.LineBreak)
			{
				current.Nodes.Add(BreakType.LineBreak);
			}
			else
			{
				_document.Paragraphs.Add(new Paragraph { Alignment = current.Alignment, LeftIndent = current.LeftIndent });
			}
		}
		/// <summary>
		/// Width and height are in points.
		/// </summary>
		public void InsertImage(SKBitmap image, double width, double height)
		{
			using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
			{
				Paragraph.Nodes.Add(new Image { Png = data.ToArray(), Width = width, Height = height });
			}
		}
		public void Write(string text) => Paragraph.Nodes.Add(new Run { Text = text, Font = Font.Clone() });
		public void Writeln(string text)
		{
			Write(text);
			InsertBreak(BreakType.ParagraphBreak);
		}
	}
	public class Font
	{
		public bool Bold { get; set; }
		public Color Color { get; set; }
		public bool Italic { get; set; }
		public string Name { get; set; }
		/// <summary>
		/// In points.
		/// </summary>
		public double Size { get; set; }

		internal Font Clone() => (Font)MemberwiseClone();
	}
	/// <summary>
	/// Acts on the builder's current paragraph.
	/// </summary>
	public class ParagraphFormat
	{
		private readonly DocumentBuilder _builder;

		internal ParagraphFormat(DocumentBuilder builder)
		{
			_builder = builder;
		}

		public ParagraphAlignment Alignment
		{
			get => _builder.Paragraph.Alignment;
			set => _builder.Paragraph.Alignment = value;
		}
		/// <summary>
		/// In points.
		/// </summary>
		public double LeftIndent
		{
			get => _builder.Paragraph.LeftIndent;
			set => _builder.Paragraph.LeftIndent = value;
		}
	}
}
