/*
 * Runs formMain, or KitTool_api and SerialPort_Kernel directly, against kit_standin.py on
 * pseudo-terminal ports. Options given to the script set the kit's id, firmware, temperature and
 * board. Outcomes are checked in the script's "received" lines, in the form's log and through
 * HeldOpen. Most tests reuse /dev/ttyUSB90 one after another, since parallel runs are turned off
 * for the assembly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace EPD_Kit_Tool.Tests
{
    public class SerialTests
    {
        [Fact]
        public void J3_ScanListsKnownKitsOnly()
        {
            // The second script is started with --kit 9, and the scan must leave its port out.
            using (KitStandin kit = new KitStandin("/dev/ttyUSB90"))
            using (KitStandin other = new KitStandin("/dev/ttyUSB91", "--kit 9"))
            using (FormHost host = new FormHost())
            {
                host.Click("btnScan");
                string[] items = host.Do(() => host.Get<ComboBox>("cobCOM").Items.Cast<object>().Select(i => i.ToString()).ToArray());
                Assert.Contains("TI_LaunchPad(/dev/ttyUSB90)", items);
                // Shows that the scan did ask ttyUSB91 for its Kit_ID, so its absence from the
                // list follows from its answer.
                Assert.NotNull(other.WaitFor("received Kit_ID"));
                Assert.DoesNotContain(items, i => i.Contains("ttyUSB91"));
            }
        }

        [Fact]
        public void J4_ConnectQueriesKitAndDisconnectFreesPort()
        {
            using (KitStandin kit = new KitStandin("/dev/ttyUSB90", "--firmware 2.05 --temperature 31"))
            using (FormHost host = new FormHost())
            {
                host.ScanAndConnect(kit.Port);
                Assert.Contains("System|Device is connected successfully.", host.Log);
                Assert.Contains("|Firmware version is 2.05.", host.Log);
                Assert.Contains("|Temperature is 31 degrees Celsius.", host.Log);
                Assert.Equal("Disconnect", host.Do(() => host.Get<Button>("btnConnect").Text));
                // The test process holds the port while connected, and no longer holds it after
                // the disconnect.
                Assert.True(kit.HeldOpen);

                host.Click("btnConnect");
                Assert.True(host.WaitLog("System|Device is disconnected."));
                Assert.True(host.Wait(() => host.Get<Button>("btnConnect").Text == "Connect"));
                Assert.False(kit.HeldOpen);
            }
        }

        [Fact]
        public void J4_PortIsSetClosedOnceAndLetsAnUnpluggedKitGo()
        {
            // A port that does not open is no connection.
            KitTool_api none = new KitTool_api("/dev/no-kit");
            Thread.Sleep(1000);
            Assert.False(none.IsConnected);
            none.Dispose();

            using (KitStandin kit = new KitStandin("/dev/ttyUSB90"))
            {
                // The port is set as the connect asks, 115200 baud and one stop bit, whatever another
                // program left (a pseudo-terminal keeps 8 data bits and no parity).
                KitStandin.Run("stty", "-F " + kit.Port + " 9600 cstopb");
                KitTool_api api = new KitTool_api(kit.Port);
                // Read while the api still holds the port open.
                string settings = KitStandin.Run("stty", "-F " + kit.Port + " -a");
                api.Dispose();
                Assert.Contains("speed 115200 baud", settings);
                Assert.Contains("-cstopb", settings);

                // A port closed and then disposed leaves alone the handle that a later port got.
                SerialPort_Kernel first = new SerialPort_Kernel { PortName = kit.Port };
                first.Open();
                first.Close();
                SerialPort_Kernel second = new SerialPort_Kernel { PortName = kit.Port };
                second.Open();
                // first is disposed after second has opened the port. Second's six-byte write
                // returning 6 and reaching the script shows that first's Dispose left second's
                // handle open.
                first.Dispose();
                Assert.Equal(6, second.Write(new byte[] { 0xB3, 0x06, 0x00, 0x00, 0x62, 0xD7 }));
                Assert.NotNull(kit.WaitFor("received LED"));

                // When the kit is unplugged, the failed read is told once and the reader stops.
                List<object> errors = new List<object>();
                second.ErrorReceived += e => { lock (errors) errors.Add(e); };
                // Killing the script and deleting its port makes the pending read fail; within a
                // second exactly one error string is raised.
                kit.Dispose();
                Thread.Sleep(1000);
                lock (errors) Assert.Equal(new object[] { "Comm Port Read Failed" }, errors);
                second.Close();
            }
        }

        [Fact]
        public void J13_OthersTabCommandsReachKitAndLogReplies()
        {
            using (KitStandin kit = new KitStandin("/dev/ttyUSB90", "--board 0 --temperature 19"))
            using (FormHost host = new FormHost())
            {
                host.ScanAndConnect(kit.Port);
                // Each row gives the button, the command name the script logs after "received ",
                // and the log text its reply must add.
                var commands = new[]
                {
                    new[] { "btnBoard", "EPD_Board", "EPD_Board|<--|B3 07 00 00 12 00 A6 | No Extension Board is connected." },
                    new[] { "btnTemperature", "Temperature", "Temperture|<--|B3 07 00 00 11 13 B6 |Temperature is 19 degrees Celsius." },
                    new[] { "btnFW_Ver", "FW_Ver", "|Firmware version is 1.23." },
                    new[] { "btnClearFlash", "Clean_All_Flash", "Clean_All_Flash|<--|B3 06 00 00 61 D4 |Cleared all flash memory." },
                    new[] { "btnTriggerLED", "LED", "LED|<--|B3 06 00 00 62 D7" },
                    new[] { "btnReload", "Reload", "Reload|<--|B3 06 00 00 60 D5" },
                };
                // Counts the text's occurrences, since n of them split the log into n + 1 parts.
                Func<string, int> logged = text => host.Log.Split(new[] { text }, StringSplitOptions.None).Length - 1;
                foreach (string[] c in commands)
                {
                    // Counts are taken before the click because connecting already queries
                    // temperature and firmware, and waiting for one more ties each match to this
                    // click.
                    int received = kit.Lines.Count(l => l.StartsWith("received " + c[1] + " "));
                    int replies = logged(c[2]);
                    host.Click(c[0]);
                    Assert.NotNull(kit.WaitFor("received " + c[1] + " ", received + 1));
                    Assert.True(host.Wait(() => logged(c[2]) == replies + 1), c[0] + ": " + host.Log);
                }
            }
        }

        [Fact]
        public void J14_J15_LogColoursDebugPanelAndInterval()
        {
            using (KitStandin kit = new KitStandin("/dev/ttyUSB90"))
            using (FormHost host = new FormHost())
            {
                host.ScanAndConnect(kit.Port);
                host.Click("btnTriggerLED");
                Assert.True(host.WaitLog("LED|<--|"));
                // Selects the first occurrence of the text and reads the colour of that selection.
                Func<string, Color> colour = text => host.Do(() =>
                {
                    RichTextBox log = host.Get<RichTextBox>("rtbSystem");
                    log.Select(log.Text.IndexOf(text), text.Length);
                    return log.SelectionColor;
                });
                Assert.Equal(Color.Red, colour("System|Device is connected"));
                Assert.Equal(Color.Purple, colour("Temperture|<--|"));
                Assert.Equal(Color.DarkBlue, colour("LED|<--|"));

                string saved = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "epd_log.txt");
                System.IO.File.Delete(saved);
                // Saving writes the log line for line as rtbSystem's Lines.
                host.ClickAndAnswer("btnSave", "Save As", "Save", saved);
                Assert.True(host.Wait(() => System.IO.File.Exists(saved)));
                Assert.Equal(host.Do(() => host.Get<RichTextBox>("rtbSystem").Lines), System.IO.File.ReadAllLines(saved));
                // Answering No keeps the log, and answering Yes empties it.
                host.ClickAndAnswer("btnClearLog", "Warning", "No");
                Assert.Contains("LED|<--|", host.Log);
                host.ClickAndAnswer("btnClearLog", "Warning", "Yes");
                Assert.True(host.Wait(() => host.Get<RichTextBox>("rtbSystem").Text == ""));

                Panel debug = host.Get<Panel>("panDebug");
                Assert.False(host.Do(() => debug.Visible));
                // Alt+D, passed to the form's OnKeyDown, shows the hidden panDebug.
                host.Do(() => typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(host.Form, new object[] { new KeyEventArgs(Keys.Alt | Keys.D) }));
                Assert.True(host.Do(() => debug.Visible));

                host.Do(() => host.Get<NumericUpDown>("nudSendPacketInterval").Value = 35);
                // The interval reaches ktAPI as soon as the control changes.
                Assert.Equal(35, ((KitTool_api)host.Field("ktAPI")).SendPacketInterval);

                // Disconnecting in the middle of an upload stops the send thread, which the
                // debug messages tell of.
                host.Do(() => host.Get<CheckBox>("ckbDebug").Checked = true);
                host.Click("btnSendDrawing");
                // Disconnecting only after the first chunk has reached the script puts the
                // disconnect in the middle of the upload.
                Assert.NotNull(kit.WaitFor("received Load_Image"));
                host.Click("btnConnect");
                Assert.True(host.WaitLog("Debug|"), host.Log);
                Assert.Equal(Color.Red, colour("Debug|"));
            }
        }

        [Fact]
        public void J16_ClosingTheFormReleasesThePortAndEndsTheProgram()
        {
            using (KitStandin kit = new KitStandin("/dev/ttyUSB90"))
            {
                // With run set, the host starts the form with Application.Run as Program.Main
                // does, and leaving the using block closes the form.
                FormHost running = new FormHost(true);
                using (running)
                {
                    running.ScanAndConnect(kit.Port);
                    Assert.True(kit.HeldOpen);
                }
                Assert.False(kit.HeldOpen);
                // Closing the window must also end that Application.Run within 5 s.
                Assert.True(running.RunEnded.WaitOne(5000), "Application.Run went on after the window closed");
                // A new form can take the same port afterwards.
                using (FormHost host = new FormHost())
                    host.ScanAndConnect(kit.Port);
            }
        }
    }
}
