/*
 * Tests three static helpers of ShareElement with xUnit: a string written to a file stream must
 * read back unchanged after rewinding, GetDecimalNum must report zero decimals for a product
 * carrying floating-point residue and two for 1.05, and GetSuitableFontSize must still return a
 * positive size when the text cannot fit its box.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace ZALLALIA.Tests
{
    public class ShareElementTests
    {
        [Fact]
        public void WrittenStringReadsBackWhole()
        {
            string path = Path.GetTempFileName();
            try
            {
                FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                ShareElement.WriteString(ref fs, "桥梁 ZK-12");
                // Reading starts at the current position, so it is reset to where the write began.
                fs.Position = 0;
                string read;
                ShareElement.ReadString(ref fs, out read);
                fs.Close();
                Assert.Equal("桥梁 ZK-12", read);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Running the call through Task.Run inside an async test lets the 5000 ms timeout fail the
        /// test instead of hanging the run.
        /// </summary>
        [Fact(Timeout = 5000)]
        public async Task RoundingResidueHasNoDecimals()
        {
            // 0.1 * 3 * 10 is 3.0000000000000004
            Assert.Equal(0, await Task.Run(() => ShareElement.GetDecimalNum(0.1 * 3 * 10)));
            Assert.Equal(2, ShareElement.GetDecimalNum(1.05));
        }

        [Fact]
        public void FontSizeForATooSmallBoxStaysPositive()
        {
            // The 10×10 bitmap only supplies a Graphics for measuring text.
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(10, 10))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
            {
                float size = ShareElement.GetSuitableFontSize(g, "新宋体", "WWWWWWWWWWWWWWWWWWWWW", new System.Drawing.Rectangle(0, 0, 1, 1));
                Assert.True(size > 0);
            }
        }
    }
}
