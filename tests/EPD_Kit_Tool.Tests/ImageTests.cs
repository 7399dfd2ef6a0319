using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace EPD_Kit_Tool.Tests
{
    public class ImageTests
    {
        /// <summary>A white picture whose first quarter (top-left, or top for a portrait one) is black.</summary>
        internal static string Picture(int width, int height)
        {
            string file = Path.Combine(Path.GetTempPath(), "epd_" + width + "x" + height + ".png");
            using (Bitmap b = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Black, 0, 0, width > height ? width / 2 : width, height / 2);
                b.Save(file, ImageFormat.Png);
            }
            return file;
        }

        [Theory]
        [InlineData(enumPanelSize.EPD144, 128, 96)]
        [InlineData(enumPanelSize.EPD20, 200, 96)]
        [InlineData(enumPanelSize.EPD27, 264, 176)]
        [InlineData(enumPanelSize.EPD441, 400, 300)]
        public void ConvertsToPanelSizeIn1BitRowsInPanelOrder(enumPanelSize size, int width, int height)
        {
            string bmp = Path.Combine(Path.GetTempPath(), "epd_" + size + ".bmp");
            Bitmap converted = KitTool_api.ConvertImageTo1bit(Picture(600, 400), bmp, size);

            Assert.Equal(new Size(width, height), converted.Size);
            Assert.Equal(PixelFormat.Format1bppIndexed, converted.PixelFormat);
            byte[] data = KitTool_api.GenSendBytes(bmp);
            int row = width / 8;
            Assert.Equal(row * height, data.Length);
            // Top row: dark left half as 0 bits, white right half as 1 bits; bottom row all white.
            Assert.Equal(0x00, data[0]);
            Assert.Equal(0xFF, data[row - 1]);
            Assert.Equal(0xFF, data[data.Length - row]);
        }

        [Fact]
        public void PortraitPictureIsTurnedToLandscape()
        {
            string bmp = Path.Combine(Path.GetTempPath(), "epd_portrait.bmp");
            Bitmap converted = KitTool_api.ConvertImageTo1bit(Picture(300, 600), bmp, enumPanelSize.EPD20);

            Assert.Equal(new Size(200, 96), converted.Size);
            byte[] data = KitTool_api.GenSendBytes(bmp);
            // The dark top of the portrait picture turns to the left of the panel on every row.
            for (int y = 0; y < 96; y++)
            {
                Assert.Equal(0x00, data[y * 25]);
                Assert.Equal(0xFF, data[y * 25 + 24]);
            }
        }
    }
}
