/*
 * Exports two float arrays to a one-sheet .xlsx workbook with Aspose.Cells. ShowExportExcelDialog
 * must run first, because it asks for the target path and stores it. DoExportExcel then creates a
 * fresh workbook, fills column A with the depth header and the first array and column B with the Z
 * header and the second array, and saves it to that path.
 */
using System.Collections.Generic;
using Aspose.Cells;

namespace ZALLALIA
{
    /// <summary>
    /// 深度与Z值数据导出Excel
    /// </summary>
    public class CMyExcel
    {
        private Workbook book;
        private Worksheet sheet;
        private Style _normalCellStyle;
        private string _strExcelPath = string.Empty;

        public CMyExcel()
        {
        }

        ~CMyExcel()
        {
        }

        private void CreateNormalStyle()
        {
            // The style object is created once and reused; its settings are applied again on every
            // export.
            if( _normalCellStyle == null )
            {
                _normalCellStyle = new Style();
            }
            _normalCellStyle.HorizontalAlignment = TextAlignmentType.Center;
            _normalCellStyle.Font.Name = "宋体";
            _normalCellStyle.Font.Size = 12;
        }

        private void CreateExcel(string strFilePath)
        {
            book = new Workbook();
            sheet = book.Worksheets[0];
            _strExcelPath = strFilePath;
        }

        private void SaveExcel()
        {
            if( book != null )
            {
                book.Save(_strExcelPath, SaveFormat.Xlsx);
            }
        }

        private void EditExcel(List<float[]> data, int dataLength, float SampleInterval, float coefficient, int integral)
        {
            CreateNormalStyle();
            // Applied to the whole cell collection, so headers and data share centred 12-point
            // text.
            sheet.Cells.ApplyStyle(_normalCellStyle, new StyleFlag
            {
                VerticalAlignment = true,
                HorizontalAlignment = true,
                FontName = true,
                FontColor = true,
                FontSize = true
            });
            sheet.Cells[0, 0].Value = "深度";
            // Only data[0] and data[1] are written, so data needs at least two arrays; values
            // start under the header, e.g. data[0] = {0.5, 1.0} fills A2 and A3.
            for( int row = 1; row <= data[0].Length; row++ )
            {
                sheet.Cells[row, 0].Value = data[0][row - 1];
            }
            sheet.Cells[0, 1].Value = "Z值";
            for( int row = 1; row <= data[1].Length; row++ )
            {
                sheet.Cells[row, 1].Value = data[1][row - 1];
            }
            sheet.AutoFitColumns();
            sheet.AutoFitRows();
        }

        public void DoExportExcel(List<float[]> data, int dataLength = 0, float SampleInterval = 0f, float coefficient = 0f, int integral = 0)
        {
            // Passing the stored path back keeps the location chosen in ShowExportExcelDialog,
            // which is empty until that dialog has succeeded once.
            CreateExcel(_strExcelPath);
            EditExcel(data, dataLength, SampleInterval, coefficient, integral);
            SaveExcel();
        }

        public bool ShowExportExcelDialog(string title)
        {
            bool isSelected = true;
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.Title = title;
            // The default name is the open file's name without its extension plus "R", e.g. P1.RCT
            // gives P1R, and P1 gives P1R.
            string fileName = App.FileProject.OpenFile.Remove(0, App.FileProject.OpenFile.LastIndexOf('\\') + 1);
            fileName = System.IO.Path.GetFileNameWithoutExtension(fileName) + "R";
            dialog.FileName = fileName;
            dialog.Filter = "导出Excel|*.Xlsx";
            dialog.ValidateNames = true;
            dialog.DefaultExt = "Xlsx";
            dialog.AddExtension = true;
            dialog.CheckFileExists = false;
            dialog.CheckPathExists = false;
            dialog.CreatePrompt = false;
            dialog.OverwritePrompt = true;
            // Only an explicit true counts as a choice; on cancel the previous path is kept and
            // false is returned.
            bool? result = dialog.ShowDialog();
            if( result == true )
            {
                _strExcelPath = dialog.FileName;
            }
            else
            {
                isSelected = false;
            }
            return isSelected;
        }
    }
}
