// Part of the Aspose.Words stand-in: lays the recorded document out on pages and writes them as
// XPS (WPF's FixedDocument and XpsDocumentWriter) or the first page as EMF (System.Drawing).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;

namespace Aspose.Words
{
    internal static class PageWriter
    {
        /// <summary>One thing placed on a page, in points: text in its box, an image, or a cell border.</summary>
        private class Item
        {
            public Rect Box;
            public string Text;
            public Font Font;
            public bool Center;
            public System.Drawing.Image Image;
            public bool Border;
        }

        private const double DipPerPoint = 96.0 / 72.0;

        private static List<List<Item>> Layout(Document doc)
        {
            PageSetup page = doc.PageSetup;
            double width = page.PageWidth - page.LeftMargin - page.RightMargin;
            double bottom = page.PageHeight - page.BottomMargin;
            List<List<Item>> pages = new List<List<Item>> { new List<Item>() };
            double y = page.TopMargin;
            Action newPage = () => { pages.Add(new List<Item>()); y = page.TopMargin; };
            foreach (Block block in doc.Blocks)
            {
                if (block.PageBreak)
                {
                    newPage();
                    continue;
                }
                if (block.Image != null)
                {
                    if (y + block.ImageHeight > bottom && y > page.TopMargin)
                        newPage();
                    double x = page.LeftMargin + (block.Format.Alignment == ParagraphAlignment.Center ? (width - block.ImageWidth) / 2 : 0);
                    pages[pages.Count - 1].Add(new Item { Box = new Rect(x, y, block.ImageWidth, block.ImageHeight), Image = block.Image });
                    y += block.ImageHeight;
                    continue;
                }
                if (block.Rows != null)
                {
                    for (int r = 0; r < block.Rows.Count; r++)
                    {
                        double height = block.RowHeights[r];
                        foreach (Cell cell in block.Rows[r])
                            height = Math.Max(height, TextHeight(cell.Runs, cell.Format, cell.Width));
                        if (y + height > bottom && y > page.TopMargin)
                            newPage();
                        double x = page.LeftMargin;
                        foreach (Cell cell in block.Rows[r])
                        {
                            Rect box = new Rect(x, y, cell.Width, height);
                            pages[pages.Count - 1].Add(new Item { Box = box, Border = true });
                            AddText(pages[pages.Count - 1], cell.Runs, cell.Format, box);
                            x += cell.Width;
                        }
                        y += height;
                    }
                    continue;
                }
                double textHeight = TextHeight(block.Runs, block.Format, width);
                // A paragraph, row or image that does not fit in the space left moves whole to a
                // new page and is never split, so one taller than a page runs past the bottom
                // margin; Aspose.Words breaks paragraphs and rows across pages.
                if (y + textHeight > bottom && y > page.TopMargin)
                    newPage();
                AddText(pages[pages.Count - 1], block.Runs, block.Format, new Rect(page.LeftMargin, y, width, textHeight));
                y += textHeight;
            }
            return pages;
        }

        private static string JoinRuns(List<KeyValuePair<string, Font>> runs)
        {
            string text = string.Empty;
            foreach (KeyValuePair<string, Font> run in runs)
                text += run.Key;
            return text;
        }

        // A Chinese character takes the font size in width, other characters half of it.
        private static double TextHeight(List<KeyValuePair<string, Font>> runs, ParagraphFormat format, double width)
        {
            Font font = runs.Count > 0 ? runs[0].Value : new Font();
            double lineHeight = format.LineSpacingRule == LineSpacingRule.Exactly ? format.LineSpacing : Math.Max(format.LineSpacing, font.Size * 1.2);
            double textWidth = 0;
            foreach (char c in JoinRuns(runs))
                textWidth += c > 0x2E80 ? font.Size : font.Size / 2;
            // The line count comes from this width estimate rather than from font metrics and word
            // breaks as in Aspose.Words, so page breaks can fall elsewhere than in Word.
            return lineHeight * Math.Max(1, Math.Ceiling(textWidth / Math.Max(1, width)));
        }

        private static void AddText(List<Item> items, List<KeyValuePair<string, Font>> runs, ParagraphFormat format, Rect box)
        {
            // All runs are joined and drawn in the first run's font; Aspose.Words keeps each run's
            // own font, size and weight.
            if (runs.Count > 0)
                items.Add(new Item { Box = box, Text = JoinRuns(runs), Font = runs[0].Value, Center = format.Alignment == ParagraphAlignment.Center });
        }

        private static FixedDocument ToFixedDocument(Document doc)
        {
            FixedDocument fixedDocument = new FixedDocument();
            Size size = new Size(doc.PageSetup.PageWidth * DipPerPoint, doc.PageSetup.PageHeight * DipPerPoint);
            fixedDocument.DocumentPaginator.PageSize = size;
            foreach (List<Item> items in Layout(doc))
            {
                FixedPage fixedPage = new FixedPage { Width = size.Width, Height = size.Height, Background = Brushes.White };
                foreach (Item item in items)
                {
                    // Text is centred vertically in its box, in table cells too; Aspose.Words puts
                    // cell text at the top unless the cell format says otherwise.
                    FrameworkElement element;
                    if (item.Image != null)
                        element = new Image { Source = ToBitmapSource(item.Image), Stretch = Stretch.Fill };
                    else if (item.Border)
                        element = new Border { BorderBrush = Brushes.Black, BorderThickness = new Thickness(0.75) };
                    else
                        element = new TextBlock
                        {
                            Text = item.Text,
                            FontFamily = new FontFamily(item.Font.Name),
                            FontSize = item.Font.Size * DipPerPoint,
                            FontWeight = item.Font.Bold ? FontWeights.Bold : FontWeights.Normal,
                            TextAlignment = item.Center ? TextAlignment.Center : TextAlignment.Left,
                            TextWrapping = TextWrapping.Wrap,
                            VerticalAlignment = VerticalAlignment.Center
                        };
                    element.Width = item.Box.Width * DipPerPoint;
                    element.Height = item.Box.Height * DipPerPoint;
                    FixedPage.SetLeft(element, item.Box.X * DipPerPoint);
                    FixedPage.SetTop(element, item.Box.Y * DipPerPoint);
                    fixedPage.Children.Add(element);
                }
                fixedPage.Measure(size);
                fixedPage.Arrange(new Rect(size));
                PageContent content = new PageContent();
                ((System.Windows.Markup.IAddChild)content).AddChild(fixedPage);
                fixedDocument.Pages.Add(content);
            }
            return fixedDocument;
        }

        private static BitmapSource ToBitmapSource(System.Drawing.Image image)
        {
            MemoryStream png = new MemoryStream();
            image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            png.Position = 0;
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.StreamSource = png;
            bitmap.EndInit();
            return bitmap;
        }

        public static void SaveXps(Document doc, string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
            {
                SaveXps(doc, stream);
            }
        }

        public static void SaveXps(Document doc, Stream stream)
        {
            Package package = Package.Open(stream, FileMode.Create, FileAccess.ReadWrite);
            Uri uri = new Uri("pack://" + Guid.NewGuid().ToString("N") + ".xps");
            PackageStore.AddPackage(uri, package);
            try
            {
                XpsDocument xps = new XpsDocument(package, CompressionOption.Normal, uri.AbsoluteUri);
                XpsDocument.CreateXpsDocumentWriter(xps).Write(ToFixedDocument(doc));
                xps.Close();
            }
            finally
            {
                PackageStore.RemovePackage(uri);
                package.Close();
            }
        }

        public static void SaveEmf(Document doc, string fileName)
        {
            PageSetup page = doc.PageSetup;
            List<Item> items = Layout(doc)[0];
            using (System.Drawing.Bitmap reference = new System.Drawing.Bitmap(1, 1))
            using (System.Drawing.Graphics referenceGraphics = System.Drawing.Graphics.FromImage(reference))
            {
                IntPtr hdc = referenceGraphics.GetHdc();
                System.Drawing.Imaging.Metafile metafile = new System.Drawing.Imaging.Metafile(fileName, hdc,
                    new System.Drawing.RectangleF(0, 0, (float)page.PageWidth, (float)page.PageHeight), System.Drawing.Imaging.MetafileFrameUnit.Point);
                referenceGraphics.ReleaseHdc(hdc);
                using (metafile)
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(metafile))
                {
                    g.PageUnit = System.Drawing.GraphicsUnit.Point;
                    g.FillRectangle(System.Drawing.Brushes.White, 0, 0, (float)page.PageWidth, (float)page.PageHeight);
                    foreach (Item item in items)
                    {
                        System.Drawing.RectangleF box = new System.Drawing.RectangleF((float)item.Box.X, (float)item.Box.Y, (float)item.Box.Width, (float)item.Box.Height);
                        if (item.Image != null)
                            g.DrawImage(item.Image, box);
                        else if (item.Border)
                            g.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black, 0.75f), box.X, box.Y, box.Width, box.Height);
                        else
                            using (System.Drawing.Font font = new System.Drawing.Font(item.Font.Name, (float)item.Font.Size,
                                item.Font.Bold ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point))
                            using (System.Drawing.StringFormat format = new System.Drawing.StringFormat())
                            {
                                format.Alignment = item.Center ? System.Drawing.StringAlignment.Center : System.Drawing.StringAlignment.Near;
                                format.LineAlignment = System.Drawing.StringAlignment.Center;
                                g.DrawString(item.Text, font, System.Drawing.Brushes.Black, box, format);
                            }
                    }
                }
            }
        }
    }
}
