using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZALLALIA
{
    /// <summary>
    /// 位图工具
    /// </summary>
    public static class DrawImageTool
    {
        /// <summary>
        /// A white Bgr24 bitmap, the layout System.Drawing reads as Format24bppRgb. Null when a
        /// side is not positive.
        /// </summary>
        public static WriteableBitmap CreateWriteableBitmap(int width, int height, double dpiX, double dpiY)
        {
            if (width <= 0 || height <= 0)
            {
                return null;
            }
            WriteableBitmap bitmap = new WriteableBitmap(width, height, dpiX, dpiY, PixelFormats.Bgr24, null);
            byte[] white = new byte[bitmap.BackBufferStride * height];
            ShareElement.memset(white, 255, white.Length);
            bitmap.WritePixels(new Int32Rect(0, 0, width, height), white, bitmap.BackBufferStride, 0);
            return bitmap;
        }

        /// <summary>
        /// Copies source into target with its top-left corner at (x, y), clipped to the target.
        /// </summary>
        public static void PasteToBitmap(WriteableBitmap source, WriteableBitmap target, int x, int y)
        {
            int width = System.Math.Min(source.PixelWidth, target.PixelWidth - x);
            int height = System.Math.Min(source.PixelHeight, target.PixelHeight - y);
            if (width <= 0 || height <= 0)
            {
                return;
            }
            int stride = source.BackBufferStride;
            byte[] pixels = new byte[stride * height];
            source.CopyPixels(new Int32Rect(0, 0, width, height), pixels, stride, 0);
            target.WritePixels(new Int32Rect(x, y, width, height), pixels, stride, 0);
        }
    }
}
