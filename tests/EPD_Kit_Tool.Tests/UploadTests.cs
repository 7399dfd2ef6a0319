/*
 * Uploads through formMain to kit_standin.py and checks what the script shows. The script writes
 * each shown image as a PBM file and prints "shown <path>". Shown turns that file back into the
 * kit's bits, which are compared with GenSendBytes of the bitmap the form keeps in its private
 * sendImage field. White indexes 25-byte rows, the 200-pixel width of the 2" panel that the form
 * starts with.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EPD_Kit_Tool.Tests
{
    public class UploadTests
    {
        /// <summary>The bits of a PBM the stand-in wrote, with 1 for white as the kit gets them.</summary>
        private static byte[] Shown(string line)
        {
            byte[] pbm = File.ReadAllBytes(line.Substring("shown ".Length));
            int start = 0;
            // Skips the two header lines, so start ends just past the second newline.
            for (int newlines = 0; newlines < 2; start++)
                if (pbm[start] == '\n') newlines++;
            // PBM raster bits are 1 for black, so each byte is inverted.
            return pbm.Skip(start).Select(b => (byte)~b).ToArray();
        }

        private static bool White(byte[] bits, int x, int y)
        {
            // Bits run most significant first: x = 10 on row 48 is byte 48 * 25 + 1, with mask
            // 0x80 >> 2 = 0x20.
            return (bits[y * 25 + x / 8] & (0x80 >> (x % 8))) != 0;
        }

        [Fact]
        public void J6_SendDrawingShowsTheBoxOnTheKit()
        {
            using (KitStandin kit = new KitStandin("/dev/ttyUSB90"))
            using (FormHost host = new FormHost())
            {
                host.ScanAndConnect(kit.Port);
                host.Do(() => host.Get<RadioButton>("rbBox").Checked = true);
                host.Click("btnSendDrawing");
                byte[] shown = Shown(kit.WaitFor("shown "));

                Assert.Equal(KitTool_api.GenSendBytes((string)host.Field("sendImage")), shown);
                // 200 x 96 / 8 = 2400 bytes, sent in 16-byte chunks, makes 150 frames of 0x16 = 22
                // bytes each.
                Assert.Equal(150, kit.Lines.Count(l => l.StartsWith("received Load_Image B3 16 ")));
                Assert.True(host.WaitLog("ShowImage  |<--|"));
                Assert.Contains("Clear_Image|-->|", host.Log);
                Assert.Contains("Load_Image |-->|", host.Log);
                // The box edges are dark on the kit, and points inside and outside the box stay
                // white.
                Assert.False(White(shown, 100, 10) || White(shown, 10, 48) || White(shown, 190, 48) || White(shown, 100, 86));
                Assert.True(White(shown, 100, 48) && White(shown, 5, 5));
            }
        }

        [Fact]
        public void J7_LoadedImageIsConvertedPreviewedAndShown()
        {
            // A picture that may only be read, as on a disc or a shared folder.
            string picture = Path.Combine(Path.GetTempPath(), "epd_readonly_" + System.Guid.NewGuid() + ".png");
            File.Copy(ImageTests.Picture(600, 400), picture);
            // chattr +i makes the file immutable, which the exception from OpenWrite below
            // confirms, so loading the picture must only read it.
            KitStandin.Run("chattr", "+i " + picture);
            try
            {
                Assert.Throws<System.UnauthorizedAccessException>(() => File.OpenWrite(picture).Dispose());
                using (KitStandin kit = new KitStandin("/dev/ttyUSB90"))
                using (FormHost host = new FormHost())
                {
                    host.ScanAndConnect(kit.Port);
                    host.ClickAndAnswer("btnLoadImage", "Open", "Open", picture);
                    byte[] shown = Shown(kit.WaitFor("shown "));

                    Assert.Equal("Preview (200x96)", host.Do(() => host.Get<GroupBox>("gbPreview").Text));
                    Assert.Equal(new System.Drawing.Size(200, 96), host.Do(() => host.Get<PictureBox>("pbPreview").Image.Size));
                    Assert.Equal(KitTool_api.GenSendBytes((string)host.Field("sendImage")), shown);
                    // The black top-left quarter of the 600 x 400 picture shows dark at (0,0) and
                    // (99,47), while the top-right and bottom-left corners stay white.
                    Assert.False(White(shown, 0, 0) || White(shown, 99, 47));
                    Assert.True(White(shown, 199, 0) && White(shown, 0, 95));
                }
            }
            finally
            {
                // The immutable flag must come off before the file can be deleted.
                KitStandin.Run("chattr", "-i " + picture);
                File.Delete(picture);
            }
        }

        [Fact]
        public void J9_SendAndEraseAsciiText()
        {
            using (KitStandin kit = new KitStandin("/dev/ttyUSB90"))
            using (FormHost host = new FormHost())
            {
                host.ScanAndConnect(kit.Port);
                host.Do(() =>
                {
                    host.Get<TextBox>("txtASCII_String").Text = "HELLO";
                    host.Get<NumericUpDown>("nudASCII_X").Value = 8;
                    host.Get<NumericUpDown>("nudASCII_Y").Value = 16;
                });
                host.Click("btnSendASCII");
                // The script echoes the text with a newline added, along with X and Y as set.
                Assert.Equal("ascii 'HELLO\\n' x=8 y=16", kit.WaitFor("ascii "));
                // From Clear_ASCII on, the script received exactly Clear, Load and Show, in that
                // order.
                Assert.Equal(new[] { "Clear_ASCII", "Load_ASCII", "Show_ASCII" },
                    kit.Lines.Where(l => l.StartsWith("received ")).Select(l => l.Split(' ')[1]).SkipWhile(c => c != "Clear_ASCII"));

                host.Click("btnEraseASCII");
                // Erase sends five spaces, one per letter of HELLO, at the same place.
                Assert.Equal("ascii '     \\n' x=8 y=16", kit.WaitFor("ascii '  "));
            }
        }

        [Fact]
        public void J10_J11_SlideshowImageKeptAndSwitchedOnAndOff()
        {
            using (KitStandin kit = new KitStandin("/dev/ttyUSB90"))
            using (FormHost host = new FormHost())
            {
                host.ScanAndConnect(kit.Port);
                host.Do(() => host.Get<NumericUpDown>("nudSlideShowIndex").Value = 2);
                host.ClickAndAnswer("btnLoadSlideshow", "Open", "Open", ImageTests.Picture(600, 400));
                // The slideshow index chosen above is the slot the script reports keeping.
                Assert.NotNull(kit.WaitFor("slide 2 kept"));

                host.Do(() =>
                {
                    host.Get<NumericUpDown>("nudSlideshowInterval").Value = 10;
                    host.Get<NumericUpDown>("nudStart").Value = 0;
                    host.Get<NumericUpDown>("nudEnd").Value = 3;
                });
                host.Click("btnSlideShowOn");
                // The interval, start and end reach the kit as set.
                Assert.NotNull(kit.WaitFor("slideshow on interval=10 start=0 end=3"));
                host.Click("btnSlideShowOff");
                Assert.NotNull(kit.WaitFor("received Slide_Off"));
            }
        }

        [Fact]
        public void J12_CustomImageLoadedAndShownByIndex()
        {
            using (KitStandin kit = new KitStandin("/dev/ttyUSB90"))
            using (FormHost host = new FormHost())
            {
                host.ScanAndConnect(kit.Port);
                host.Do(() => host.Get<NumericUpDown>("nudCustomIndex").Value = 5);
                host.ClickAndAnswer("btnSendCustom", "Open", "Open", ImageTests.Picture(300, 600));
                string loaded = kit.WaitFor("shown ");

                host.Do(() => host.Get<NumericUpDown>("nudCustomIndex").Value = 4);
                host.Click("btnShowCustom");
                // The chosen index is byte 8 of the frame.
                Assert.NotNull(kit.WaitFor("received Show_Custom_Index B3 0A 00 00 43 01 00 00 04"));
                host.Do(() => host.Get<NumericUpDown>("nudCustomIndex").Value = 5);
                host.Click("btnShowCustom");
                Assert.NotNull(kit.WaitFor("received Show_Custom_Index B3 0A 00 00 43 01 00 00 05"));
                // There are two shown lines in all, and the second must match the one from
                // loading.
                string shown = kit.WaitFor("shown ", 2);

                Assert.Equal(Shown(loaded), Shown(shown));
                Assert.Equal(2, kit.Lines.Count(l => l.StartsWith("shown ")));
            }
        }
    }
}
