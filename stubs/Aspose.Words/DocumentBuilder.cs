// Stand-in for Aspose.Words' DocumentBuilder: records paragraphs, images, tables and page breaks
// into the Document at the builder's position, with the font and paragraph format in force.
using System.Collections.Generic;
using Aspose.Words.Drawing;
using Aspose.Words.Tables;

namespace Aspose.Words
{
    public class DocumentBuilder
    {
        private readonly Document _document;
        private int _position;
        private Block _paragraph;
        private Block _table;
        private Cell _cell;

        public DocumentBuilder(Document doc)
        {
            _document = doc;
            _position = doc.Blocks.Count;
            Font = new Font();
            ParagraphFormat = new ParagraphFormat();
            CellFormat = new CellFormat { PreferredWidth = PreferredWidth.FromPoints(72) };
            RowFormat = new RowFormat { Height = 15 };
        }

        public PageSetup PageSetup { get { return _document.PageSetup; } }
        public ParagraphFormat ParagraphFormat { get; private set; }
        public Font Font { get; private set; }
        public CellFormat CellFormat { get; private set; }
        public RowFormat RowFormat { get; private set; }

        public void MoveToDocumentStart()
        {
            // Writing after this starts a new paragraph before the first block; Aspose.Words
            // writes into the start of the existing first paragraph.
            _position = 0;
            _paragraph = null;
        }

        public void MoveToDocumentEnd()
        {
            _position = _document.Blocks.Count;
            _paragraph = null;
        }

        private void Add(Block block)
        {
            _document.Blocks.Insert(_position++, block);
        }

        public void InsertImage(System.Drawing.Image image, RelativeHorizontalPosition horzPos, double left,
            RelativeVerticalPosition vertPos, double top, double width, double height, WrapType wrapType)
        {
            // The document keeps its own copy, so the caller may dispose the image.
            Add(new Block { Format = ParagraphFormat.Copy(), Image = new System.Drawing.Bitmap(image), ImageWidth = width, ImageHeight = height });
            // The next text written starts a new paragraph; in Aspose.Words an inline image stays
            // in the current paragraph and later text follows it there.
            _paragraph = null;
        }

        public void InsertBreak(BreakType breakType)
        {
            Add(new Block { PageBreak = true });
            _paragraph = null;
        }

        public void Write(string text)
        {
            if (_cell != null)
            {
                _cell.Format = ParagraphFormat.Copy();
                _cell.Runs.Add(new KeyValuePair<string, Font>(text, Font.Copy()));
                return;
            }
            if (_paragraph == null)
            {
                _paragraph = new Block { Format = ParagraphFormat.Copy() };
                Add(_paragraph);
            }
            _paragraph.Runs.Add(new KeyValuePair<string, Font>(text, Font.Copy()));
        }

        public void StartTable()
        {
            _table = new Block { Rows = new List<List<Cell>> { new List<Cell>() }, RowHeights = new List<double>() };
            Add(_table);
            _paragraph = null;
        }

        public void InsertCell()
        {
            _cell = new Cell { Width = CellFormat.PreferredWidth.Points, Format = ParagraphFormat.Copy() };
            _table.Rows[_table.Rows.Count - 1].Add(_cell);
        }

        public void EndRow()
        {
            _table.RowHeights.Add(RowFormat.Height);
            _table.Rows.Add(new List<Cell>());
            _cell = null;
        }

        public void EndTable()
        {
            _table.Rows.RemoveAt(_table.Rows.Count - 1);
            _table = null;
            _cell = null;
        }
    }
}
