// Stand-in for Aspose.Words (paid, not used here): the members ExportWord calls. The document
// keeps what the builder writes, in order, and Save hands it on to a writer for the file's format.
using System.Collections.Generic;
using System.IO;
using Aspose.Words.Fonts;
using Aspose.Words.Saving;

namespace Aspose.Words
{
    public enum PaperSize { A4 }
    public enum BreakType { PageBreak }
    public enum ParagraphAlignment { Left, Center }
    public enum LineSpacingRule { AtLeast, Exactly }
    public enum SaveFormat { Docx, Xps, Emf }

    public static class ConvertUtil
    {
        public static double PixelToPoint(double pixels, double resolution)
        {
            return pixels * 72 / resolution;
        }
    }

    public class PageSetup
    {
        public PageSetup() { ClearFormatting(); }

        public PaperSize PaperSize { get; set; }
        /// <summary>
        /// Fixed at A4 in points and read-only in this stub; in Aspose.Words the page width and
        /// height can be set and follow the paper size.
        /// </summary>
        public double PageWidth { get { return 595.3; } }
        public double PageHeight { get { return 841.9; } }
        public double LeftMargin { get; set; }
        public double RightMargin { get; set; }
        public double TopMargin { get; set; }
        public double BottomMargin { get; set; }
        public double HeaderDistance { get; set; }
        public double FooterDistance { get; set; }

        public void ClearFormatting()
        {
            PaperSize = PaperSize.A4;
            LeftMargin = RightMargin = 90;
            TopMargin = BottomMargin = 72;
            HeaderDistance = FooterDistance = 35.4;
        }
    }

    public class ParagraphFormat
    {
        public ParagraphFormat() { ClearFormatting(); }

        public ParagraphAlignment Alignment { get; set; }
        public LineSpacingRule LineSpacingRule { get; set; }
        public double LineSpacing { get; set; }

        public void ClearFormatting()
        {
            Alignment = ParagraphAlignment.Left;
            LineSpacingRule = LineSpacingRule.AtLeast;
            LineSpacing = 12;
        }

        internal ParagraphFormat Copy() { return (ParagraphFormat)MemberwiseClone(); }
    }

    public class Font
    {
        public Font() { Name = "宋体"; Size = 10.5; }

        public string Name { get; set; }
        public double Size { get; set; }
        public bool Bold { get; set; }

        internal Font Copy() { return (Font)MemberwiseClone(); }
    }

    /// <summary>One piece of the body: a paragraph (text runs or an image), a table, or a page break.</summary>
    internal class Block
    {
        public ParagraphFormat Format;
        public List<KeyValuePair<string, Font>> Runs = new List<KeyValuePair<string, Font>>();
        public System.Drawing.Image Image;
        public double ImageWidth, ImageHeight;
        public List<List<Cell>> Rows;
        public List<double> RowHeights;
        public bool PageBreak;
    }

    internal class Cell
    {
        public double Width;
        public ParagraphFormat Format;
        public List<KeyValuePair<string, Font>> Runs = new List<KeyValuePair<string, Font>>();
    }

    public class Document
    {
        internal readonly List<Block> Blocks = new List<Block>();
        internal readonly PageSetup PageSetup = new PageSetup();
        private readonly List<FontInfo> _fontInfos = new List<FontInfo> { new FontInfo() };

        public Document() { }

        /// <summary>Opens a WordprocessingML template: its paragraphs' text becomes the body.</summary>
        public Document(string fileName)
        {
            // Aspose.Words also keeps the template's formatting, tables and images; this stub
            // keeps only the paragraph text.
            WordWriter.ReadTemplate(fileName, this);
        }

        /// <summary>
        /// This stub always holds one default entry; Aspose.Words lists the fonts the document
        /// defines.
        /// </summary>
        public IEnumerable<FontInfo> FontInfos { get { return _fontInfos; } }

        /// <summary>The format comes from the extension: .xps, .emf, else WordprocessingML.</summary>
        public void Save(string fileName)
        {
            string extension = Path.GetExtension(fileName).ToLowerInvariant();
            if (extension == ".xps")
                PageWriter.SaveXps(this, fileName);
            else if (extension == ".emf")
                PageWriter.SaveEmf(this, fileName);
            else
                WordWriter.Save(this, fileName);
        }

        public void Save(Stream stream, SaveOptions saveOptions)
        {
            // The options are ignored and XPS is always written; Aspose.Words saves in the format
            // the options name.
            PageWriter.SaveXps(this, stream);
        }
    }
}

namespace Aspose.Words.Fonts
{
    public enum FontFamily { Auto, Roman, Swiss, Modern, Script, Decorative }

    public class FontInfo
    {
        public FontInfo() { Charset = 1; }
        public FontFamily Family { get; set; }
        public int Charset { get; set; }
    }
}

namespace Aspose.Words.Saving
{
    public class SaveOptions
    {
        public SaveFormat SaveFormat { get; protected set; }
    }

    public class XpsSaveOptions : SaveOptions
    {
        public XpsSaveOptions(SaveFormat saveFormat) { SaveFormat = saveFormat; }
    }
}

namespace Aspose.Words.Drawing
{
    public enum RelativeHorizontalPosition { Margin }
    public enum RelativeVerticalPosition { Margin }
    public enum WrapType { Inline }
}

namespace Aspose.Words.Tables
{
    public class PreferredWidth
    {
        private PreferredWidth(double points) { Points = points; }
        internal double Points { get; private set; }
        public static PreferredWidth FromPoints(double points) { return new PreferredWidth(points); }
    }

    public class CellFormat
    {
        public PreferredWidth PreferredWidth { get; set; }
    }

    public class RowFormat
    {
        public double Height { get; set; }
    }
}
