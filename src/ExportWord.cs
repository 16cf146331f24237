/*
 * Turns wave data into documents with Aspose.Words. Each export renders a wave bitmap sized from
 * the primary screen, encodes it to PNG in memory and loads it as a System.Drawing image. It then
 * inserts the image scaled to the page's text width and follows it with a three-row project table
 * built by InsertTable. DoExportImage and DoExportWordReport export one wave, optionally with a
 * 150-pixel strip beneath it. The batch methods add one image and table per checked row of a
 * GJLBatchExportReport. DoExportWordReport and GenerateBatchReport start from a template file in
 * the application folder; the others start from a blank document.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Ink;

using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Tables;
using System.Windows.Media.TextFormatting;
using Aspose.Words.Saving;

namespace ZALLALIA
{
    class ExportWord
    {
        public ExportWord()
        {

        }
        /// <summary>
        /// Builds a report on a blank document: the wave image, a page break, a 15-point table and,
        /// when IsExportHoleOffseImage is set, another page holding App.HoleBitmapwriteableBitmap.
        /// Only IOException is caught, which stops the wait indicator and shows the message. Other
        /// exceptions, such as an unparsable test date in the table, reach the caller.
        /// </summary>
        public void DoExportImage(string fileName, WaveDataManager GJLWaveDateManager, GJLProjectMessage gJLProjectMessage)
        {
            try
            {
                MainWindow mainWindow = (MainWindow)Application.Current.MainWindow;
                Aspose.Words.Document doc = new Aspose.Words.Document();
                foreach (Aspose.Words.Fonts.FontInfo fontInfo in doc.FontInfos)
                {
                    fontInfo.Family = Aspose.Words.Fonts.FontFamily.Auto;
                    fontInfo.Charset = 134;//这是生成中文的参数
                }
                //Aspose.Words.DocumentBuilder构建文档对象
                Aspose.Words.DocumentBuilder builder = new Aspose.Words.DocumentBuilder(doc);
                builder.MoveToDocumentStart();
                double height = SystemParameters.PrimaryScreenHeight;
                double widt = SystemParameters.PrimaryScreenWidth;
                // The bitmap is four fifths of the primary screen in both directions; on a
                // 1920×1080 screen that is 1536×864 pixels.
                int bitmapHeight = (int)(height * 4 / 5);
                if (GJLWaveDateManager.IsShowGJL)
                {
                    // 152 rows are kept for the 150-row strip plus a 2-row gap. For example,
                    // 864−152 leaves 712 rows for the wave, and the strip pasted at row 714 ends
                    // exactly at 864.
                    bitmapHeight -= 152;
                }
                // The canvas keeps the full four-fifths height even when the wave is drawn
                // shorter, so the strip has room below it.
                WriteableBitmap writeableBitmap = DrawImageTool.CreateWriteableBitmap((int)(widt * 4 / 5), (int)(height * 4 / 5), 96, 96);
                GJLDrawWave gJLDrawWave = new GJLDrawWave();
                gJLDrawWave.ExportGJLWave(ref writeableBitmap, (int)(widt * 4 / 5), bitmapHeight, GJLWaveDateManager, GJLWaveDateManager.EGJLWaveType);
                if (GJLWaveDateManager.IsShowGJL)
                {
                    WriteableBitmap writeableBitmap1 = DrawImageTool.CreateWriteableBitmap((int)(widt * 4 / 5), 150, 96, 96);
                    DrawGJLBitMap.DrawGJ(ref writeableBitmap1, (int)(widt * 4 / 5), 150, GJLWaveDateManager);
                    DrawImageTool.PasteToBitmap(writeableBitmap1, writeableBitmap, 0, bitmapHeight + 2);
                }
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(writeableBitmap as BitmapSource));
                // The stream stays open because a System.Drawing image loaded from a stream needs
                // that stream for as long as the image lives; both go once the document holds its
                // copy of the image.
                MemoryStream stream = new MemoryStream();
                //自定义格式保存
                encoder.Save(stream);
                // 通过解码器对象取出内存流，然后借助image.datastream方法转化为快照声明对象，以备后用。
                System.Drawing.Image image = System.Drawing.Image.FromStream(stream);

                PageSetup pageSetup = builder.PageSetup;
                // Clearing first means the page values set below are applied over default
                // formatting.
                pageSetup.ClearFormatting();
                pageSetup.PaperSize = PaperSize.A4;
                builder.PageSetup.FooterDistance = 25.4;
                builder.PageSetup.HeaderDistance = 25.4;

                // All four margins share the left margin's value, so the text width is the page
                // width less twice that value.
                pageSetup.LeftMargin = 32.257999999999996;
                pageSetup.RightMargin = pageSetup.LeftMargin;
                pageSetup.TopMargin = pageSetup.LeftMargin;
                pageSetup.BottomMargin = pageSetup.LeftMargin;

                // PixelToPoint converts using the image's own resolution: 1536 pixels at 96 dpi
                // give 1152 points.
                double imageHPoints = Aspose.Words.ConvertUtil.PixelToPoint(image.Width, image.HorizontalResolution);
                double imageVPoints = Aspose.Words.ConvertUtil.PixelToPoint(image.Height, image.VerticalResolution);

                // scale is how many times wider the image is than the text area, and dividing both
                // sizes by it makes the image exactly text-width while keeping its aspect ratio.
                // On A4, about 595 points wide, these margins leave about 531 points. So 1152
                // points give a scale near 2.17, and 864 pixels (648 points) become about 299
                // points high.
                double scale = imageHPoints / (pageSetup.PageWidth - pageSetup.LeftMargin - pageSetup.RightMargin);

                builder.InsertImage(image, RelativeHorizontalPosition.Margin, 0,
                  RelativeVerticalPosition.Margin, 0, imageHPoints / scale, imageVPoints / scale,
                  Aspose.Words.Drawing.WrapType.Inline);
                image.Dispose(); stream.Dispose();

                // The table always starts on the page after the image.
                builder.InsertBreak(BreakType.PageBreak);
                this.InsertTable(builder, 15, "宋体", gJLProjectMessage);
                if (gJLProjectMessage.IsExportHoleOffseImage)
                {
                    builder.InsertBreak(BreakType.PageBreak);
                    PngBitmapEncoder encoder1 = new PngBitmapEncoder();
                    encoder1.Frames.Add(BitmapFrame.Create(App.HoleBitmapwriteableBitmap as BitmapSource));
                    MemoryStream stream1 = new MemoryStream();
                    //自定义格式保存
                    encoder1.Save(stream1);
                    System.Drawing.Image image1 = System.Drawing.Image.FromStream(stream1);
                    double imageHPoints1 = Aspose.Words.ConvertUtil.PixelToPoint(image1.Width, image1.HorizontalResolution);
                    double imageVPoints1 = Aspose.Words.ConvertUtil.PixelToPoint(image1.Height, image1.VerticalResolution);
                    // Unlike the wave, the hole image is not fitted to the text width; it goes in
                    // at three quarters of its natural point size.
                    builder.InsertImage(image1, RelativeHorizontalPosition.Margin, 0,
                  RelativeVerticalPosition.Margin, 0, imageHPoints1 * 3 / 4, imageVPoints1 * 3 / 4,
                  Aspose.Words.Drawing.WrapType.Inline);
                    image1.Dispose(); stream1.Dispose();
                }
                // Aspose chooses the output format from the extension of fileName.
                doc.Save(fileName);
            }
            catch (System.IO.IOException e)
            {
                // The wait indicator is stopped before the modal message box appears.
                CustomWait.Stop();
                MessageBox.Show(e.Message, "文件读写异常", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Builds the same wave image as DoExportImage but appends it to the end of the template
        /// document, using the template's own page setup. A 10-point table follows directly with no
        /// page break, and after a successful save an analysis record is written.
        /// </summary>
        public void DoExportWordReport(string fileName, WaveDataManager GJLWaveDateManager, GJLProjectMessage gJLProjectMessage, GJLWaveType gJLWaveType)
        {
            try
            {
                Aspose.Words.Document doc = new Aspose.Words.Document(App.appfilePath + "\\磁测报告模板.dot");
                Aspose.Words.DocumentBuilder builder = new Aspose.Words.DocumentBuilder(doc);
                MainWindow mainWindow = (MainWindow)Application.Current.MainWindow;
                double height = SystemParameters.PrimaryScreenHeight;
                double widt = SystemParameters.PrimaryScreenWidth;
                int bitmapHeight = (int)(height * 4 / 5);
                if (GJLWaveDateManager.IsShowGJL)
                {
                    bitmapHeight -= 152;
                }
                WriteableBitmap writeableBitmap = DrawImageTool.CreateWriteableBitmap((int)(widt * 4 / 5), (int)(height * 4 / 5), 96, 96);
                GJLDrawWave gJLDrawWave = new GJLDrawWave();
                gJLDrawWave.ExportGJLWave(ref writeableBitmap, (int)(widt * 4 / 5), bitmapHeight, GJLWaveDateManager, GJLWaveDateManager.EGJLWaveType);
                if (GJLWaveDateManager.IsShowGJL)
                {
                    WriteableBitmap writeableBitmap1 = DrawImageTool.CreateWriteableBitmap((int)(widt * 4 / 5), 150, 96, 96);
                    DrawGJLBitMap.DrawGJ(ref writeableBitmap1, (int)(widt * 4 / 5), 150, GJLWaveDateManager);
                    DrawImageTool.PasteToBitmap(writeableBitmap1, writeableBitmap, 0, bitmapHeight + 2);
                }
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(writeableBitmap as BitmapSource));
                MemoryStream stream = new MemoryStream();
                //自定义格式保存
                encoder.Save(stream);
                // 通过解码器对象取出内存流，然后借助image.datastream方法转化为快照声明对象，以备后用。
                System.Drawing.Image image = System.Drawing.Image.FromStream(stream);
                // Page width and margins here are the template's, since this method sets none, so
                // the scale fits the image to the template's text width.
                PageSetup pageSetup = builder.PageSetup;
                double imageHPoints = Aspose.Words.ConvertUtil.PixelToPoint(image.Width, image.HorizontalResolution);
                double imageVPoints = Aspose.Words.ConvertUtil.PixelToPoint(image.Height, image.VerticalResolution);
                double scale = imageHPoints / (pageSetup.PageWidth - pageSetup.LeftMargin - pageSetup.RightMargin);
                // Moving to the end appends after the template content. Clearing the paragraph
                // format resets whatever formatting the template has at that point to the default
                // before the image goes in.
                builder.MoveToDocumentEnd();
                builder.ParagraphFormat.ClearFormatting();
                builder.InsertImage(image, RelativeHorizontalPosition.Margin, 0,
                RelativeVerticalPosition.Margin, 0, imageHPoints / scale, imageVPoints / scale,
                Aspose.Words.Drawing.WrapType.Inline);
                image.Dispose(); stream.Dispose();
                this.InsertTable(builder, 10, "宋体", gJLProjectMessage);
                doc.Save(fileName);
                // The record takes the project name and hole id from the application-wide
                // App.gJLProjectMessage, not from the gJLProjectMessage passed in, and pairs
                // App.FileProject.OpenFile with the saved report's path. It is written only after
                // doc.Save returns, so a failed save writes no record.
                string mark = "IXREMEX_RLT(A)";
                string projectName = App.gJLProjectMessage.ProjeceName;
                string holeIndex = App.gJLProjectMessage.HoleZhuanId;
                AnalyseSaveRecord.SaveRecord(mark, projectName, holeIndex, App.FileProject.OpenFile, fileName, 1);
            }
            catch (System.IO.IOException e)
            {
                CustomWait.Stop();
                MessageBox.Show(e.Message, "文件读写异常", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Appends a three-row, six-column table of label/value pairs from projectMessage at the
        /// builder's position; callers decide whether a page break comes before or after it.
        /// </summary>
        private void InsertTable(Aspose.Words.DocumentBuilder builder, int fontsize, string fontname, GJLProjectMessage projectMessage)
        {
            Aspose.Words.PageSetup pageSetup = builder.PageSetup;
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            builder.StartTable();//测量工程量开始
            builder.InsertCell();
            //设置字体 true为加粗
            Font font = builder.Font;
            font.Name = fontname;
            font.Size = fontsize;
            font.Bold = false;
            // Set once on the first cell, the width and font carry over to every later cell
            // because the builder keeps its current formatting. Each of the six cells gets one
            // sixth of the page width less twice the right margin. With 32.258-point margins on A4
            // that is about (595.3−64.5)/6 ≈ 88.5 points.
            builder.CellFormat.PreferredWidth = PreferredWidth.FromPoints((pageSetup.PageWidth - pageSetup.RightMargin * 2) / 6);
            // Row height is one and a half times the font size: 22.5 points at size 15, 15 points
            // at size 10.
            builder.RowFormat.Height = font.Size * 1.5;
            builder.ParagraphFormat.Alignment = Aspose.Words.ParagraphAlignment.Center;
            builder.Write("孔桩编号");
            builder.InsertCell();
            builder.Write(projectMessage.HoleZhuanId);
            builder.InsertCell();
            builder.Write("实测长度");
            builder.InsertCell();
            // f2 always gives two decimals, so 12.5 prints as 12.50m; the design lengths below are
            // appended with no format string.
            string errorlength = projectMessage.MeasureLength.ToString("f2") + "m";
            builder.Write(errorlength);
            builder.InsertCell();
            builder.Write("孔底坐标");
            builder.InsertCell();
            builder.Write(projectMessage.HoleBottomLocation.ToString("f2") + "m");
            builder.EndRow();

            builder.InsertCell();
            builder.Write("设计桩长");
            builder.InsertCell();
            builder.Write(projectMessage.DesignLength + "m");
            builder.InsertCell();
            builder.Write("设计笼长");
            builder.InsertCell();
            builder.Write(projectMessage.DesigneLLength + "m");
            builder.InsertCell();
            builder.Write("检测日期");
            builder.InsertCell();
            // DateTime.Parse reads TestDate with the current culture and throws FormatException
            // when it cannot. No method here catches that exception. A parsed date is printed as
            // year-month-day.
            builder.Write(DateTime.Parse(projectMessage.TestDate).ToString("yyyy-MM-dd"));
            builder.EndRow();

            builder.InsertCell();
            builder.Write("报吿日期");
            builder.InsertCell();
            // The report date is written as stored, without the reformatting applied to the test
            // date.
            builder.Write(projectMessage.ReportDate);
            builder.InsertCell();
            builder.Write("检测人员");
            builder.InsertCell();
            builder.Write(projectMessage.TestPeople);
            builder.InsertCell();
            builder.Write("测试仪器");
            builder.InsertCell();
            builder.Write(projectMessage.TestMachine);
            builder.EndRow();

            builder.EndTable();
        }
        /// <summary>
        /// 生成磁测报告
        /// </summary>
        /// <param name="xps">输出流</param>
        /// <param name="ExportDataManage">报告参数</param>
        public bool GengrageMGDXps(ref MemoryStream xps, GJLBatchExportReport ExportDataManage, bool isOutPutWord = false)
        {
            // Renders each checked row to its own page and writes the result as XPS into the
            // stream passed in. The return value is always true, and errors propagate to the
            // caller.
            bool ret = true;
            Aspose.Words.Document doc = new Aspose.Words.Document();

            Aspose.Words.DocumentBuilder builder = new Aspose.Words.DocumentBuilder(doc);
            builder.PageSetup.PaperSize = PaperSize.A4;//A4
            builder.PageSetup.TopMargin = 56.69291338582678;////上页边距56.69291338582678  2cm
            builder.PageSetup.LeftMargin = 56.69291338582678;//左页边距56.69291338582678  2cm
            builder.PageSetup.BottomMargin = 42.51968503937008;//下页边距 1.5cm
            builder.PageSetup.RightMargin = 42.51968503937008;//右页边距 1.5cm
            builder.PageSetup.FooterDistance = 25.4;
            builder.PageSetup.HeaderDistance = 25.4;
            builder.ParagraphFormat.LineSpacingRule = LineSpacingRule.Exactly;  //固定值
            builder.ParagraphFormat.LineSpacing = 17.007874015748033;
            // Pages follow the rows' order and ticks; each row's MGDWaveParaIndex picks its file.
            for (int row = 0; row < ExportDataManage.LDataNode.Count; row++)
            {
                // index picks both the wave parameters and the project message for the row, so the
                // two lists must line up, and an index outside either throws.
                int index = ExportDataManage.LDataNode[row].MGDWaveParaIndex;
                if (ExportDataManage.LDataNode[row].IsCheckOrNot)
                {
                    // Each page uses the full four-fifths screen height for the wave; no strip is
                    // added here.
                    double height = SystemParameters.PrimaryScreenHeight;
                    double widt = SystemParameters.PrimaryScreenWidth;
                    int bitmapHeight = (int)(height * 4 / 5);
                    WriteableBitmap writeableBitmap = DrawImageTool.CreateWriteableBitmap((int)(widt * 4 / 5), (int)(height * 4 / 5), 96, 96);
                    GJLDrawWave gJLDrawWave = new GJLDrawWave();
                    // The batch methods always draw MagneticField_Z.
                    gJLDrawWave.ExportGJLWave(ref writeableBitmap, (int)(widt * 4 / 5), bitmapHeight, ExportDataManage.LMGDWavePara[index], GJLWaveType.MagneticField_Z);
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(writeableBitmap as BitmapSource));
                    MemoryStream stream = new MemoryStream();
                    //自定义格式保存
                    encoder.Save(stream);
                    // 通过解码器对象取出内存流，然后借助image.datastream方法转化为快照声明对象，以备后用。
                    System.Drawing.Image image = System.Drawing.Image.FromStream(stream);
                    PageSetup pageSetup = builder.PageSetup;
                    double imageHPoints = Aspose.Words.ConvertUtil.PixelToPoint(image.Width, image.HorizontalResolution);
                    double imageVPoints = Aspose.Words.ConvertUtil.PixelToPoint(image.Height, image.VerticalResolution);
                    double scale = imageHPoints / (pageSetup.PageWidth - pageSetup.LeftMargin - pageSetup.RightMargin);
                    builder.MoveToDocumentEnd();
                    // ClearFormatting resets the exact 17-point line spacing set above to the
                    // default, so the inline image is not held to a 17-point line. Text written
                    // after it, including the table, keeps the cleared format.
                    builder.ParagraphFormat.ClearFormatting();
                    builder.InsertImage(image, RelativeHorizontalPosition.Margin, 0,
                  RelativeVerticalPosition.Margin, 0, imageHPoints / scale, imageVPoints / scale,
                  Aspose.Words.Drawing.WrapType.Inline);
                    image.Dispose(); stream.Dispose();
                    this.InsertTable(builder, 10, "宋体", ExportDataManage.LGJLProjectMessage[index]);
                    //添加分页符
                    builder.InsertBreak(BreakType.PageBreak);
                }
            }
            // Every checked row is followed by a page break, including the last one. With no
            // checked rows, the document holds only its empty first page.
            XpsSaveOptions option = new XpsSaveOptions(SaveFormat.Xps);
            doc.Save(xps, option);
            return ret;
        }
        /// <summary>
        /// 生成磁测报告
        /// </summary>
        /// <param name="strPath">生成路径</param>
        /// <param name="ExportDataManage">报告参数</param>
        public void GenerateBatchReport(string strPath, GJLBatchExportReport ExportDataManage)
        {
            // Works like GengrageMGDXps but appends to the template document, keeps its page setup
            // and adds no page breaks, so consecutive images and tables run on. The file is saved
            // to strPath in the format its extension selects.
            Aspose.Words.Document doc = new Aspose.Words.Document(App.appfilePath + "\\磁测报告模板.dot");
            Aspose.Words.DocumentBuilder builder = new Aspose.Words.DocumentBuilder(doc);
            for (int row = 0; row < ExportDataManage.LDataNode.Count; row++)
            {
                int index = ExportDataManage.LDataNode[row].MGDWaveParaIndex;
                if (ExportDataManage.LDataNode[row].IsCheckOrNot)
                {
                    double height = SystemParameters.PrimaryScreenHeight;
                    double widt = SystemParameters.PrimaryScreenWidth;
                    int bitmapHeight = (int)(height * 4 / 5);
                    WriteableBitmap writeableBitmap = DrawImageTool.CreateWriteableBitmap((int)(widt * 4 / 5), (int)(height * 4 / 5), 96, 96);
                    GJLDrawWave gJLDrawWave = new GJLDrawWave();
                    gJLDrawWave.ExportGJLWave(ref writeableBitmap, (int)(widt * 4 / 5), bitmapHeight, ExportDataManage.LMGDWavePara[index], GJLWaveType.MagneticField_Z);
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(writeableBitmap as BitmapSource));
                    MemoryStream stream = new MemoryStream();
                    //自定义格式保存
                    encoder.Save(stream);
                    // 通过解码器对象取出内存流，然后借助image.datastream方法转化为快照声明对象，以备后用。
                    System.Drawing.Image image = System.Drawing.Image.FromStream(stream);
                    PageSetup pageSetup = builder.PageSetup;
                    double imageHPoints = Aspose.Words.ConvertUtil.PixelToPoint(image.Width, image.HorizontalResolution);
                    double imageVPoints = Aspose.Words.ConvertUtil.PixelToPoint(image.Height, image.VerticalResolution);
                    double scale = imageHPoints / (pageSetup.PageWidth - pageSetup.LeftMargin - pageSetup.RightMargin);
                    // Moving to the end each time appends after the template content and after the
                    // previous row's table.
                    builder.MoveToDocumentEnd();
                    builder.ParagraphFormat.ClearFormatting();
                    builder.InsertImage(image, RelativeHorizontalPosition.Margin, 0,
                  RelativeVerticalPosition.Margin, 0, imageHPoints / scale, imageVPoints / scale,
                  Aspose.Words.Drawing.WrapType.Inline);
                    image.Dispose(); stream.Dispose();
                    this.InsertTable(builder, 10, "宋体", ExportDataManage.LGJLProjectMessage[index]);
                }
            }

            string str = strPath;
            doc.Save(str);
        }
        /// <summary>
        /// Builds the same pages as GengrageMGDXps, with the same margins, line spacing and page
        /// breaks. It saves to strPath, where the extension picks the format, instead of into a
        /// stream.
        /// </summary>
        public void GenerateEMF(string strPath, GJLBatchExportReport ExportDataManage)
        {
            Aspose.Words.Document doc = new Aspose.Words.Document();
            Aspose.Words.DocumentBuilder builder = new Aspose.Words.DocumentBuilder(doc);
            builder.PageSetup.PaperSize = PaperSize.A4;//A4
            builder.PageSetup.TopMargin = 56.69291338582678;////上页边距56.69291338582678  2cm
            builder.PageSetup.LeftMargin = 56.69291338582678;//左页边距56.69291338582678  2cm
            builder.PageSetup.BottomMargin = 42.51968503937008;//下页边距 1.5cm
            builder.PageSetup.RightMargin = 42.51968503937008;//右页边距 1.5cm
            builder.PageSetup.FooterDistance = 25.4;
            builder.PageSetup.HeaderDistance = 25.4;
            builder.ParagraphFormat.LineSpacingRule = LineSpacingRule.Exactly;  //固定值
            builder.ParagraphFormat.LineSpacing = 17.007874015748033;
            for (int row = 0; row < ExportDataManage.LDataNode.Count; row++)
            {
                int index = ExportDataManage.LDataNode[row].MGDWaveParaIndex;
                if (ExportDataManage.LDataNode[row].IsCheckOrNot)
                {
                    double height = SystemParameters.PrimaryScreenHeight;
                    double widt = SystemParameters.PrimaryScreenWidth;
                    int bitmapHeight = (int)(height * 4 / 5);
                    WriteableBitmap writeableBitmap = DrawImageTool.CreateWriteableBitmap((int)(widt * 4 / 5), (int)(height * 4 / 5), 96, 96);
                    GJLDrawWave gJLDrawWave = new GJLDrawWave();
                    gJLDrawWave.ExportGJLWave(ref writeableBitmap, (int)(widt * 4 / 5), bitmapHeight, ExportDataManage.LMGDWavePara[index], GJLWaveType.MagneticField_Z);
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(writeableBitmap as BitmapSource));
                    MemoryStream stream = new MemoryStream();
                    //自定义格式保存
                    encoder.Save(stream);
                    // 通过解码器对象取出内存流，然后借助image.datastream方法转化为快照声明对象，以备后用。
                    System.Drawing.Image image = System.Drawing.Image.FromStream(stream);
                    PageSetup pageSetup = builder.PageSetup;
                    double imageHPoints = Aspose.Words.ConvertUtil.PixelToPoint(image.Width, image.HorizontalResolution);
                    double imageVPoints = Aspose.Words.ConvertUtil.PixelToPoint(image.Height, image.VerticalResolution);
                    double scale = imageHPoints / (pageSetup.PageWidth - pageSetup.LeftMargin - pageSetup.RightMargin);
                    builder.MoveToDocumentEnd();
                    builder.ParagraphFormat.ClearFormatting();
                    builder.InsertImage(image, RelativeHorizontalPosition.Margin, 0,
                  RelativeVerticalPosition.Margin, 0, imageHPoints / scale, imageVPoints / scale,
                  Aspose.Words.Drawing.WrapType.Inline);
                    image.Dispose(); stream.Dispose();
                    this.InsertTable(builder, 10, "宋体", ExportDataManage.LGJLProjectMessage[index]);
                    //添加分页符
                    builder.InsertBreak(BreakType.PageBreak);
                }
            }
            doc.Save(strPath);
        }
    }
}
