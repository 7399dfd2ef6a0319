/*
 * Drives formMain through FormHost with no kit connected. The tests check the startup size list
 * and title, and the resolution and coordinate limits that a size choice sets. They also read
 * preview bitmaps back pixel by pixel. Each test builds and closes its own form, and every control
 * is read inside host.Do so that it runs on the UI thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace EPD_Kit_Tool.Tests
{
    public class FormTests
    {
        /// <summary>
        /// Brightness under 0.5 counts as black, so a grey edge pixel counts only when it is darker
        /// than mid-grey.
        /// </summary>
        private static bool IsBlack(Bitmap b, int x, int y)
        {
            return b.GetPixel(x, y).GetBrightness() < 0.5;
        }

        [Fact]
        public void J1_LoadsPanelSizesWith2InchChosen()
        {
            using (FormHost host = new FormHost())
            {
                ComboBox size = host.Get<ComboBox>("cobSize");
                Assert.Equal(new[] { "1.44\"", "2\"", "2.7\"" }, host.Do(() => new[] { size.Items[0].ToString(), size.Items[1].ToString(), size.Items[2].ToString() }));
                Assert.Equal(3, host.Do(() => size.Items.Count));
                Assert.Equal("2\"", host.Do(() => size.SelectedItem.ToString()));
                Assert.StartsWith("EPD Kit Tool v", host.Do(() => host.Form.Text));
                Assert.False(host.Do(() => host.Get<TabControl>("tcBase").TabPages.ContainsKey("tpBarcode")));
                // Opening the form creates the Images folder under the user's Personal folder.
                Assert.True(Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EPD Kit Tool", "Images")));
            }
        }

        [Fact]
        public void J2_ChoosingSizeSetsResolutionAndCoordinates()
        {
            using (FormHost host = new FormHost())
            {
                // Index 2 is 2.7" (264 x 176). The X and Y limits take the resolution, and the far
                // corner defaults to 10 in from it: 254 and 166, just as it is 190 and 86 on the
                // 2" panel.
                host.Do(() => host.Get<ComboBox>("cobSize").SelectedIndex = 2);
                Assert.Equal("Resolution: 264 x 176", host.Do(() => host.Get<Label>("lblSize").Text));
                Assert.Equal(264m, host.Do(() => host.Get<NumericUpDown>("nudASCII_X").Maximum));
                Assert.Equal(176m, host.Do(() => host.Get<NumericUpDown>("nudDrawingY1").Maximum));
                Assert.Equal(254m, host.Do(() => host.Get<NumericUpDown>("nudDrawingX1").Value));
                Assert.Equal(166m, host.Do(() => host.Get<NumericUpDown>("nudDrawingY1").Value));
            }
        }

        [Fact]
        public void J5_DrawingPreviewShowsLineBoxAndCircle()
        {
            using (FormHost host = new FormHost())
            {
                // Copies the preview into a new Bitmap on the UI thread, so its pixels are read
                // from a bitmap that the form does not hold.
                Func<string, Bitmap> preview = shape =>
                {
                    host.Do(() => host.Get<RadioButton>(shape).Checked = true);
                    host.Click("btnPreviewDrawing");
                    return host.Do(() => new Bitmap(host.Get<PictureBox>("pbPreview").Image));
                };
                // Defaults on the 2" panel: (10,10) to (190,86).
                Bitmap line = preview("rbLine");
                Assert.Equal(new Size(200, 96), line.Size);
                // The two ends of the line and their midpoint (100,48) lie on it, while (100,20)
                // is well off it.
                Assert.True(IsBlack(line, 10, 10) && IsBlack(line, 100, 48) && IsBlack(line, 190, 86));
                Assert.False(IsBlack(line, 100, 20));

                Bitmap box = preview("rbBox");
                // The midpoint of each side is dark and the centre is white, so the box is drawn
                // as an outline.
                Assert.True(IsBlack(box, 100, 10) && IsBlack(box, 10, 48) && IsBlack(box, 190, 48) && IsBlack(box, 100, 86));
                Assert.False(IsBlack(box, 100, 48));

                Bitmap circle = preview("rbCircle");
                // The circle touches the midpoints of the box's sides but reaches neither the
                // corner region at (12,12) nor the centre.
                Assert.True(IsBlack(circle, 100, 10) && IsBlack(circle, 10, 48) && IsBlack(circle, 190, 48) && IsBlack(circle, 100, 86));
                Assert.False(IsBlack(circle, 12, 12) || IsBlack(circle, 100, 48));
            }
        }

        [Fact]
        public void J8_AsciiPreviewDrawsTextAtXY()
        {
            using (FormHost host = new FormHost())
            {
                // Text made only of spaces leaves pbPreview without an image.
                host.Do(() => host.Get<TextBox>("txtASCII_String").Text = "  ");
                host.Click("btnPreviewASCII");
                Assert.Null(host.Do(() => host.Get<PictureBox>("pbPreview").Image));

                host.Do(() =>
                {
                    host.Get<TextBox>("txtASCII_String").Text = "HELLO";
                    host.Get<NumericUpDown>("nudASCII_X").Value = 8;
                    host.Get<NumericUpDown>("nudASCII_Y").Value = 16;
                });
                host.Click("btnPreviewASCII");
                Bitmap b = host.Do(() => new Bitmap(host.Get<PictureBox>("pbPreview").Image));
                // Counts opaque dark pixels inside the area of five 8 x 10 cells at (8,16), which
                // spans x 8 to 47 and y 16 to 25, and outside it; any dark pixel outside fails the
                // test.
                int inside = 0, outside = 0;
                for (int y = 0; y < b.Height; y++)
                    for (int x = 0; x < b.Width; x++)
                        if (b.GetPixel(x, y).A > 0 && IsBlack(b, x, y))
                        {
                            if (x >= 8 && x < 8 + 5 * 8 && y >= 16 && y < 16 + 10) inside++;
                            else outside++;
                        }
                Assert.True(inside > 10, "no text at (8,16)");
                Assert.Equal(0, outside);
            }
        }
    }
}
