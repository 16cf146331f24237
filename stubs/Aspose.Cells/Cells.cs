// Stand-in for Aspose.Cells (paid, not used here): the members CMyExcel calls, handing the
// workbook on to ClosedXML.
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public enum SaveFormat { Xlsx }

    public enum TextAlignmentType { Center }

    public class Font
    {
        public string Name { get; set; }
        public int Size { get; set; }
    }

    public class Style
    {
        private readonly Font _font = new Font();
        public TextAlignmentType HorizontalAlignment { get; set; }
        public Font Font { get { return _font; } }
    }

    public class StyleFlag
    {
        public bool VerticalAlignment { get; set; }
        public bool HorizontalAlignment { get; set; }
        public bool FontName { get; set; }
        public bool FontColor { get; set; }
        public bool FontSize { get; set; }
    }

    public class Cell
    {
        private readonly IXLCell _cell;
        internal Cell(IXLCell cell) { _cell = cell; }

        public object Value
        {
            set
            {
                if (value is string)
                    _cell.Value = (string)value;
                else
                    _cell.Value = System.Convert.ToDouble(value);
            }
        }
    }

    public class Cells
    {
        private readonly IXLWorksheet _sheet;
        internal Cells(IXLWorksheet sheet) { _sheet = sheet; }

        public Cell this[int row, int column]
        {
            get { return new Cell(_sheet.Cell(row + 1, column + 1)); }
        }

        public void ApplyStyle(Style style, StyleFlag flag)
        {
            if (flag.HorizontalAlignment && style.HorizontalAlignment == TextAlignmentType.Center)
                _sheet.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            if (flag.VerticalAlignment)
                _sheet.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
            if (flag.FontName && style.Font.Name != null)
                _sheet.Style.Font.FontName = style.Font.Name;
            if (flag.FontSize && style.Font.Size > 0)
                _sheet.Style.Font.FontSize = style.Font.Size;
        }
    }

    public class Worksheet
    {
        private readonly IXLWorksheet _sheet;
        internal Worksheet(IXLWorksheet sheet)
        {
            _sheet = sheet;
            Cells = new Cells(sheet);
        }

        public Cells Cells { get; private set; }
        public void AutoFitColumns() { _sheet.Columns().AdjustToContents(); }
        public void AutoFitRows() { _sheet.Rows().AdjustToContents(); }
    }

    public class WorksheetCollection
    {
        private readonly XLWorkbook _book;
        internal WorksheetCollection(XLWorkbook book) { _book = book; }

        public Worksheet this[int index]
        {
            get
            {
                // Sheets up to the index are created on demand here; Aspose.Cells throws for an
                // index past the last sheet.
                while (_book.Worksheets.Count <= index)
                    _book.Worksheets.Add("Sheet" + (_book.Worksheets.Count + 1));
                return new Worksheet(_book.Worksheet(index + 1));
            }
        }
    }

    public class Workbook
    {
        private readonly XLWorkbook _book = new XLWorkbook();
        public Workbook() { Worksheets = new WorksheetCollection(_book); }

        public WorksheetCollection Worksheets { get; private set; }

        public void Save(string fileName, SaveFormat format) { _book.SaveAs(fileName); }
    }
}
