/*
 * Finds boards on the serial ports, connects to one through a KitTool_api object, and sends
 * drawings, text, slideshow images and maintenance commands to an e-paper panel picked by size.
 * Previews are drawn into bitmaps shown in pbPreview. When sending, the image is written to one
 * shared temp.bmp (sendImage), whose path is then passed to the API. Events from the API are
 * marshalled onto the UI thread with BeginInvoke into *Sub methods, which log through ShowMsgSub;
 * ShowMsgSub colours each line by the text before its first '|'. formMain_Load must run first,
 * since it sets sendImage, imgFolder and SelectEPDItem. Command handlers act only while ktAPI is
 * non-null, which is between Connect and Disconnect.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using System.IO;

namespace EPD_Kit_Tool
{
    public partial class formMain : Form
    {
        #region Variable

        /// <summary>
        /// Trimmed, this names the per-user data folder, so changing it moves where temp.bmp and
        /// the image folder live.
        /// </summary>
        private const string CAPTION = "EPD Kit Tool ";
        /// <summary>
        /// Appended to the window title after the product version in formMain_Load.
        /// </summary>
        private const string CAPTION2 = " - Contoso Ltd.";
        /// <summary>
        /// Milliseconds that OnPacketResponseSub sleeps on the UI thread before handling a
        /// response.
        /// </summary>
        private const int DELAYSEC = 200;
        /// <summary>
        /// btnConnect_Click compares the button caption with this text to choose between connecting
        /// and disconnecting, so the caption doubles as connection state; OnConnectedSub and
        /// OnDisconnectedSub switch it.
        /// </summary>
        private const string CONNECT = "Connect";
        private const string DISCONNECT = "Disconnect";
        /// <summary>
        /// Subfolder of the data folder where the open-file dialog starts.
        /// </summary>
        private const string IMAGEFOLDER = "Images";

        string apPath = "";         //應用程式路徑
        string imgFolder = "";
        /// <summary>
        /// Every send path writes its image here and hands this path to the API, so each send
        /// overwrites the previous one.
        /// </summary>
        string sendImage = ""; //送出去的影像檔

        //場景與 KIT 設定
        List<KitInfo_t> ListKits = new List<KitInfo_t>();

        /// <summary>
        /// Width and height set the preview bitmap size and the coordinate limits; formMain_Load
        /// replaces the designer's cobSize items with exactly these entries.
        /// </summary>
        EPDItemObject[] EPDTypes = new EPDItemObject[] {
            new EPDItemObject("1.44\"", 128, 96, enumPanelSize.EPD144),
            new EPDItemObject("2\"", 200, 96, enumPanelSize.EPD20),
            new EPDItemObject("2.7\"", 264, 176, enumPanelSize.EPD27)
        };

        /// <summary>
        /// btnConnect_Click matches the scanned kit number against KitNo here to pick SelectKit,
        /// which the image send calls receive.
        /// </summary>
        MCUDeviceItemObject[] KitTypes = new MCUDeviceItemObject[] {
            new MCUDeviceItemObject(enumKitNo.TI_LaunchPad.ToString(), enumKitNo.TI_LaunchPad, 16, 20),
            new MCUDeviceItemObject(enumKitNo.Freescale_TWR_EPD.ToString(), enumKitNo.Freescale_TWR_EPD, 16, 20),
            new MCUDeviceItemObject(enumKitNo.Arduino_Leonardo.ToString(), enumKitNo.Arduino_Leonardo, 16, 20),
            new MCUDeviceItemObject(enumKitNo.EnergyMicro_GiantGecko.ToString(), enumKitNo.EnergyMicro_GiantGecko, 50, 5),
            new MCUDeviceItemObject(enumKitNo.Atmel_Xplained_PRO.ToString(), enumKitNo.Atmel_Xplained_PRO, 50, 5)
       
        };

        //顯示訊息的顏色
        Color colInfo = Color.Purple;
        /// <summary>
        /// Log colours that ShowMsgSub picks by message prefix; colInfo and colSlideShow share the
        /// same purple.
        /// </summary>
        Color colOthers = Color.DarkBlue;
        Color colImage = Color.DarkCyan;
        Color colASCII = Color.Brown;
        Color colCustomImage = Color.SeaGreen;
        Color colSlideShow = Color.Purple;
        Color colSystem = Color.Red;

        /// <summary>
        /// Set to EPDTypes[1] at load and on every cobSize change; every preview and send reads its
        /// size.
        /// </summary>
        EPDItemObject SelectEPDItem = null;
        /// <summary>
        /// Stays null when the scanned kit number has no entry in KitTypes.
        /// </summary>
        MCUDeviceItemObject SelectKit;
        /// <summary>
        /// Null while disconnected; handlers test it before issuing commands.
        /// </summary>
        KitTool_api ktAPI = null;
        Font fontLog = null; //the bold font of the log, made once
        #endregion

        //建構
        public formMain()
        {
            InitializeComponent();
        }

        //初始資料
        private void formMain_Load(object sender, EventArgs e)
        {
            // Failures are logged rather than thrown, so the form still opens, but sendImage or
            // imgFolder may then stay empty.
            try
            {
                this.Text = "EPD Kit Tool v" + Application.ProductVersion + CAPTION2;

                cobSize.Items.Clear();
                cobSize.Items.AddRange(EPDTypes);
                // The index is set before the change handler is attached, so
                // cobSize_SelectedIndexChanged does not run at load. SelectEPDItem is therefore
                // set by hand, and the numeric limits keep their designer values (264 x 176) until
                // the user picks a size.
                cobSize.SelectedIndex = 1;
                SelectEPDItem = EPDTypes[1];
                // The Barcode tab is taken out at start; its buttons have no click handlers.
                tcBase.TabPages.Remove(tpBarcode);//先關閉條碼功能
                cobSize.SelectedIndexChanged += new EventHandler(cobSize_SelectedIndexChanged);

                //場景物件與存檔區
                apPath = Path.GetDirectoryName(Application.ExecutablePath) + @"\";
                // On Windows, Personal is the user's Documents folder, so data goes to
                // Documents\EPD Kit Tool.
                string strDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), CAPTION.Trim());
                if (!Directory.Exists(strDataPath))
                {
                    Directory.CreateDirectory(strDataPath);
                }

                sendImage = Path.Combine(strDataPath, "temp.bmp");
                imgFolder = Path.Combine(strDataPath, IMAGEFOLDER);
                if (!Directory.Exists(imgFolder))
                {
                    Directory.CreateDirectory(imgFolder);
                }
            }
            catch (Exception ex)
            {
                ShowMsgSub("System|LoadError: " + ex.Message);
            }
        }

        //離開程式
        private void formMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                Disconnect();
            }
            catch { }
        }

        /// <summary>
        /// 掃描裝置
        /// </summary>
        private void btnScan_Click(object sender, EventArgs e)
        {
            // Each port gets its own SerialPort, disposed in the inner finally before the next
            // port is tried.
            SerialPort sp = null;
            // Sent to every candidate port. A reply of at least 8 bytes is expected; the kit
            // number is read from bytes 5 and 6 of it.
            byte[] cmds = new byte[] { 0xB3, 0x06, 0x00, 0x00, 0x10, 0xA5 }; //讀取 kit & fw 版本號
            List<byte> kitInfos = new List<byte>();

            try
            {
                // Guards against re-entry, because the DoEvents calls in the polling loop can
                // deliver a second click.
                if (!btnScan.Enabled) return;

                btnScan.Enabled = false;

                //抓出所有的 usb port 的 comport
                string[] allCOMs = KitTool_api.DetectUSB_COMport();
                // Both lists are cleared and filled together, so cobCOM item i matches
                // ListKits[i]; btnConnect_Click depends on that.
                cobCOM.Items.Clear();
                ListKits.Clear();

                //檢查每個 comport
                foreach (string comName in allCOMs) 
                {
                    //Check port information, Using try/finally to ensure serialport disposed.
                    try
                    {
                        kitInfos.Clear();
                        // 115200 baud, 8 data bits, no parity, one stop bit.
                        sp = new SerialPort(comName, 115200, Parity.None, 8, StopBits.One);
                        sp.Open();

                        if (sp.IsOpen)
                        {
                            //command: kit type
                            sp.Write(cmds, 0, cmds.Length);

                            //get mcu kit type
                            int loopCount = 0;
                            // Runs at most 6 rounds of five 100 ms sleeps with DoEvents, so a port
                            // that never answers costs about 3 seconds.
                            do
                            {
                                for (int secs = 0; secs < 5; secs++)
                                {
                                    Application.DoEvents();
                                    Thread.Sleep(100);
                                }

                                int avaLen = sp.BytesToRead;
                                byte[] buffer = new byte[avaLen];
                                // Mono's Read waits for a byte even when none is asked for.
                                if (avaLen > 0) sp.Read(buffer, 0, avaLen);
                                kitInfos.AddRange(buffer);

                                // Only a single read of 8 or more bytes ends the loop early.
                                // Smaller reads pile up in kitInfos: for example, 5 then 4 bytes
                                // run all 6 rounds but still pass the check below with 9 bytes.
                                if (buffer.Length >= 8)
                                {
                                    break;
                                }
                                else
                                {
                                    loopCount++;
                                }

                            } while (loopCount < 6);

                            // Fewer than 8 bytes in total means the port is not listed.
                            if (kitInfos.Count >= 8)
                            {
                                //get kit no
                                ushort kit_no = KitTool_api.ConvertUshort(kitInfos[5], kitInfos[6]);
                                enumKitNo kitNo = (enumKitNo)kit_no;
                                var kitNos = Enum.GetValues(typeof(enumKitNo));
                                // Casting any ushort to enumKitNo succeeds, so this loop is what
                                // limits the list to numbers defined in the enum.
                                for (int i = 0; i < kitNos.Length; i++)
                                {
                                    if (kitNo == (enumKitNo)kitNos.GetValue(i))
                                    {
                                        KitInfo_t kitInfo = new KitInfo_t(comName, kitNo);
                                        ListKits.Add(kitInfo);
                                        // Shown as the kit number name followed by the port in
                                        // parentheses.
                                        cobCOM.Items.Add(kitInfo.KitNo + "(" + kitInfo.COM_name + ")");
                                        break;
                                    }
                                }
                            }

                            sp.Close();
                        }
                    }
                    catch
                    {
                        // A port that fails to open, write or read is skipped; the finally block
                        // still runs for it.
                        continue;
                    }
                    finally
                    {
                        sp.Dispose();
                        sp = null;
                    }
                }

                if (cobCOM.Items.Count > 0)
                    cobCOM.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                ShowMsgSub("System|ScanError: " + ex.Message);
            }
            finally
            {
                // Scan is re-enabled even after an error; OnConnectedSub disables it again while a
                // device is connected.
                btnScan.Enabled = true;
            }
        }

        /// <summary>
        /// 連結(斷開)裝置
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            if (btnConnect.Text == CONNECT)
            {
                if (ListKits.Count > 0)
                {
                    // The combo index is used directly as the ListKits index, relying on the two
                    // lists being filled in step during the scan.
                    KitInfo_t MCUinfo = ListKits[cobCOM.SelectedIndex];
                    SelectKit = null;
                    for (int i = 0; i < KitTypes.Length; i++)
                    {
                        if (MCUinfo.KitNo == KitTypes[i].KitNo)
                        {
                            SelectKit = KitTypes[i];
                            break;
                        }
                    }
                    // SelectKit may still be null here if KitTypes has no match for the kit
                    // number.
                    Connect(MCUinfo.COM_name, MCUinfo.KitNo);
                }
            }
            else
            {
                Disconnect();
            }
        }

        //切換 EPD Size
        private void cobSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool isContain = false;

            //特別防呆，如果 4.41" 不支援 ASCII 功能
            SelectEPDItem = (EPDItemObject)cobSize.SelectedItem;//取得選取的的EPD大小
            // The ASCII tab is removed for the 4.41" panel. For other sizes it is re-inserted at
            // index 2, after Drawing and SlideShow, if it is missing.
            if (SelectEPDItem.PanelSize == enumPanelSize.EPD441)
            {
                tcBase.TabPages.Remove(tpASCII);
            }
            else
            {
                foreach (TabPage tp in tcBase.TabPages)
                {
                    // Presence is checked by tab Name.
                    if (tp.Name == tpASCII.Name) { isContain = true; break; }
                }
                if (!isContain) { tcBase.TabPages.Insert(2, tpASCII); }
            }
                
            lblSize.Text = "Resolution: " + SelectEPDItem.Width + " x " + SelectEPDItem.Height;
            // Limits follow the panel size and are set before the values below, so the new
            // defaults always fit. A coordinate may equal the width or height itself.
            nudASCII_X.Maximum = SelectEPDItem.Width;
            nudASCII_Y.Maximum = SelectEPDItem.Height;
            nudDrawingX0.Maximum = SelectEPDItem.Width;
            nudDrawingY0.Maximum = SelectEPDItem.Height;
            nudDrawingX1.Maximum = SelectEPDItem.Width;
            nudDrawingY1.Maximum = SelectEPDItem.Height;

            nudASCII_X.Value = 0;
            nudASCII_Y.Value = 0;
            nudDrawingX0.Value = 10;
            nudDrawingY0.Value = 10;
            // The end point sits 10 pixels in from the far corner, e.g. 2.7" gives (254, 166) and
            // 2" gives (190, 86).
            nudDrawingX1.Value = SelectEPDItem.Width - 10;
            nudDrawingY1.Value = SelectEPDItem.Height - 10;
        }
        #region MessageListEvent

        /// <summary>
        /// 清除訊息
        /// </summary>
        private void btnClearLog_Click(object sender, EventArgs e)
        {
            // Answering No leaves the log untouched.
            if (MessageBox.Show("Do you want to clear all messages?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                return;

            rtbSystem.Clear();
        }

        /// <summary>
        /// 存檔
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            string logFile = "";
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "Text file (*.txt)|*.txt";
                saveFileDialog.DefaultExt = ".txt";
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                   logFile = saveFileDialog.FileName;
                }
                else
                {
                    return;
                }

                // logFile is set only when the dialog returns OK; cancelling returned already.
                if (logFile != "")
                {
                    // Overwrites the file; Lines gives plain text, so colours and fonts are not
                    // kept.
                    using (StreamWriter streamWriter = new StreamWriter(logFile, false))
                    {
                        foreach (string line in rtbSystem.Lines)
                        {
                            streamWriter.WriteLine(line);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMsgSub("System|SaveLogError: " + ex.Message);
            }
        }

        //秀出完整訊息
        private void ckbDebug_CheckedChanged(object sender, EventArgs e)
        {
            // With no API there is nothing to attach to. Connect attaches OnDebugMsg itself when
            // the box is checked, so ticking it before connecting still takes effect.
            if (ktAPI == null) return;

            if (ckbDebug.Checked)
            {
                ktAPI.OnDebugMsg += OnDebugMsg;
            }
            else
            {
                ktAPI.OnDebugMsg -= OnDebugMsg;
            }
            
        }

        //顯示訊息
        private void ShowMsgSub(string msg)
        {
            //顯示訊息
            Color col = Color.Black;
            // A Monitor lock can be re-entered by the same thread, so the call to ShowMsgSub in
            // the catch block below does not deadlock.
            lock (this)
            {
                try
                {
                    //依據訊息顯示不同的顏色
                    if (msg.Contains("|"))
                    {
                        // Only the text before the first '|' chooses the colour, and it must match
                        // a case exactly, trailing spaces included ("Load_Image " has one).
                        // Messages without '|' are logged in black.
                        string[] msgs = msg.Split(new char[] { '|' });
                        switch (msgs[0])
                        {
                            case "Kit_ID":
                            case "Temperture":
                            case "FW_Ver":
                            case "EPD_Board":
                                col = colInfo;
                                break;
                            case "Clear_Image":
                            case "Load_Image ":
                            case "ShowImage  ":
                                col = colImage;
                                break;
                            case "Clear_ASCII":
                            case "Load_ASCII ":
                            case "Show_ASCII ":
                                col = colASCII;
                                break;
                            case "Clear_Custom":
                            case "Load_Custom ":
                            case "Show_Custom ":
                            case "Show_Custom_Index":
                                col = colCustomImage;
                                break;
                            case "Clear_Slide":
                            case "Load_Slide ":
                            case "Show_Slide ":
                            case "Slide_On ":
                            case "Slide_Off":
                                col = colSlideShow;
                                break;
                            case "Reload":
                            case "Clean_All_Flash":
                            case "LED":
                                col = colOthers;
                                break;
                            case "System":
                            case "Debug":
                                col = colSystem;
                                break;
                            default:
                                // A prefix not listed above drops the message without logging it.
                                return;
                        }
                    }

                    //顯示於 RichTextBox
                    rtbSystem.SelectionStart = rtbSystem.Text.Length;
                    // The caret is moved to the end with nothing selected, so the colour and bold
                    // font apply only to the text appended next.
                    rtbSystem.SelectionLength = 0;

                    rtbSystem.SelectionColor = col;
                    if (fontLog == null) fontLog = new Font(rtbSystem.Font, FontStyle.Bold);
                    rtbSystem.SelectionFont = fontLog;
                    // Each line starts with a timestamp, e.g. "14:03:07|System|Device is connected
                    // successfully.".
                    rtbSystem.AppendText(DateTime.Now.ToString("HH:mm:ss|") + msg + "\r\n");
                    // Auto-scroll happens only when the user is not working in the log box.
                    if (!rtbSystem.Focused)
                    {
                        rtbSystem.SelectionStart = rtbSystem.TextLength;
                        rtbSystem.ScrollToCaret();
                    }
                    // Once the form is disposed, DoEvents would take the quit message of Application.Run.
                    if (!IsDisposed) Application.DoEvents();
                }
                catch (Exception ex) 
                {
                    ShowMsgSub("System|ShowMessageError: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// 通訊封包事件
        /// </summary>
        private delegate void PacketEventHandler(object o);
        /// <summary>
        /// BeginInvoke queues OnPacketMsgSub on the UI thread and returns at once, so the raising
        /// thread does not wait for the log update.
        /// </summary>
        private void OnPacketMsg(object Message)
        {
            PacketEventHandler d = new PacketEventHandler(OnPacketMsgSub);
            this.BeginInvoke(d, Message);
        }

        /// <summary>
        /// 通訊封包事件
        /// </summary>
        private void OnPacketMsgSub(object Message)
        {
            try
            {
                ShowMsgSub(Message.ToString());
            }
            catch { }
        }

        /// <summary>
        /// 通訊封包 Debug 事件
        /// </summary>
        private void OnDebugMsg(object Message)
        {
            // Same marshalling as OnPacketMsg, for debug messages.
            PacketEventHandler d = new PacketEventHandler(OnDebugMsgSub);
            this.BeginInvoke(d, Message);
        }

        /// <summary>
        /// 通訊封包事件
        /// </summary>
        private void OnDebugMsgSub(object msg)
        {
            try
            {
                // The "Debug|" prefix makes these lines use the system colour.
                ShowMsgSub("Debug|" + msg.ToString());
            }
            catch { }
        }

        #endregion

        #region internet event

        /// <summary>
        /// 連接裝置
        /// </summary>
        /// <param name="comName">comport名稱</param>
        private void Connect(string comName, enumKitNo kitNo)
        {
            try
            {
                // A blank port name does nothing, and any existing API is kept.
                if (comName.Trim() == "") return;
                // An API object from an earlier click, connected or not, gives up its port first.
                Disconnect();
                // A new API object is made on each connect. The button and the log switch to the
                // connected state only when OnConnected fires, not here.
                ktAPI = new KitTool_api(comName);
                ktAPI.KitNo = kitNo;
                // Copied once here; nudSendPacketInterval_ValueChanged keeps the value in step
                // afterwards.
                ktAPI.SendPacketInterval = (int)nudSendPacketInterval.Value;
                ktAPI.OnConnected += new KitTool_api.eventHandler(OnConnected);
                ktAPI.OnDisconnected += new KitTool_api.eventHandler(OnDisconnected);
                ktAPI.OnPacketMsg += new KitTool_api.eventHandler(OnPacketMsg);
                ktAPI.OnPacketResponse += new KitTool_api.eventHandler(OnPacketResponse);
                if (ckbDebug.Checked) { ktAPI.OnDebugMsg += new KitTool_api.eventHandler(OnDebugMsg); }
            }
            catch (Exception ex)
            {
                ShowMsgSub("System|ConnectDeviceError: " + ex.Message);
            }
        }

        /// <summary>
        /// 中斷連結
        /// </summary>
        private void Disconnect()
        {
            try
            {
                if (ktAPI != null)
                {
                    // IsConnected is cleared before Dispose, and the field is nulled so every
                    // handler stops issuing commands.
                    ktAPI.IsConnected = false;
                    ktAPI.Dispose();
                    ktAPI = null;
                }
            }
            catch (Exception ex)
            {
                ShowMsgSub("System|DisconnectError: " + ex.Message);
            }
        }

        private void OnConnected(object sender)
        {
            PacketEventHandler d = new PacketEventHandler(OnConnectedSub);
            this.BeginInvoke(d, sender);
        }

        /// <summary>
        /// 當連接時
        /// </summary>
        private void OnConnectedSub(object sender)
        {
            try
            {
                // Scan stays disabled while connected, so the port list cannot be rebuilt under an
                // open connection.
                btnScan.Enabled = false;
                btnConnect.Text = DISCONNECT;
                ShowMsgSub("System|Device is connected successfully.");
                // Queries the firmware version, waits one second on the UI thread, then queries
                // the temperature.
                btnFW_Ver_Click(null, null);
                Thread.Sleep(1000);
                btnTemperature_Click(null, null);
            }
            catch (Exception ex)
            {
                ShowMsgSub("System|OnConnectedError: " + ex.Message);
            }
        }

        private void OnDisconnected(object sender)
        {
            PacketEventHandler d = new PacketEventHandler(OnDisconnectedSub);
            this.BeginInvoke(d, sender);
        }

        /// <summary>
        /// 當中斷時
        /// </summary>
        private void OnDisconnectedSub(object sender)
        {
            try
            {
                btnScan.Enabled = true;
                ShowMsgSub("System|Device is disconnected.");
                // Restores the caption that btnConnect_Click reads as "not connected".
                btnConnect.Text = CONNECT;
            }
            catch (Exception ex)
            {
                ShowMsgSub("System|OnDisconnectedError: " + ex.Message);
            }
        }

        private void OnPacketResponse(object sender)
        {
            PacketEventHandler d = new PacketEventHandler(OnPacketResponseSub);
            this.BeginInvoke(d, sender);
        }

        private void OnPacketResponseSub(object sender)
        {
            // Blocks the UI thread for DELAYSEC ms before the cast; a sender of another type
            // raises an error that is logged.
            Thread.Sleep(DELAYSEC);
            try
            {
                Packet_t pkt = (Packet_t)sender;
            }
            catch (Exception ex)
            {
                ShowMsgSub("System|OnPacketResponseError: " + ex.Message);
            }
        }

        #endregion

        #region custom_image

        /// <summary>
        /// 自訂影像-送出影像
        /// </summary>
        private void btnSendCustom_Click(object sender, EventArgs e)
        {
            if (ktAPI == null) return;

            try
            {
                // OpenExistFileSub converts the chosen file into sendImage and previews it; it
                // returns false on cancel or error, and nothing is sent.
                if (!OpenExistFileSub())
                { return; }
                if (ktAPI != null)
                {
                    // The index comes from nudCustomIndex (0 to 7) as a byte.
                    ktAPI.SendCustomImage(sendImage, SelectEPDItem.PanelSize, (byte)nudCustomIndex.Value, SelectKit);
                }
            }
            catch (Exception ex)
            {
                ShowMsgSub("System|SendCustomImageError: " + ex.Message);
            }
        }

        /// <summary>
        /// 自訂影像-顯示影像
        /// </summary>
        private void btnShowCustom_Click(object sender, EventArgs e)
        {
            try
            {
                if (ktAPI != null)
                {
                    // Asks the board to show the stored custom image at the chosen index; errors
                    // are ignored.
                    ktAPI.ShowIndexCustomImage(SelectEPDItem.PanelSize, (byte)nudCustomIndex.Value);
                }
            }
            catch { }
        }

        #endregion

        #region 其他功能

        //重新啟動
        private void btnReload_Click(object sender, EventArgs e)
        {
            if (ktAPI != null)
            {
                ktAPI.Reload();
            }
        }

        //取得韌體版本
        private void btnFW_Ver_Click(object sender, EventArgs e)
        {
            if (ktAPI != null)
            {
                ktAPI.GetFW_Version();
            }
        }

        //Trigger LED
        private void btnTriggerLED_Click(object sender, EventArgs e)
        {
            if (ktAPI != null)
            {
                ktAPI.TriggerLED();
            }
        }

        //清空 Flash
        private void btnClearFlash_Click(object sender, EventArgs e)
        {
            if (ktAPI != null)
            {
                ktAPI.ClearAllFlash();
            }
        }

        //取得環控板溫度
        private void btnTemperature_Click(object sender, EventArgs e)
        {
            if (ktAPI != null)
            {
                ktAPI.GetTemperature();
            }
        }

        //取得板子的 EPD Size 及控制器
        private void btnBoard_Click(object sender, EventArgs e)
        {
            if (ktAPI != null)
            {
                ktAPI.GetEPD_Board();
            }
        }

#endregion

        #region ASCII

        /// <summary>
        /// 預覽ASCII影像
        /// </summary>
        private void btnPreviewASCII_Click(object sender, EventArgs e)
        {
            // Preview only; sendImage is not written.
            PreviewASCII_Sub(false);
        }

        /// <summary>
        /// 送出ASCII影像
        /// </summary>
        private void btnSendASCII_Click(object sender, EventArgs e)
        {
            if (ktAPI == null) return;

            try
            {
                // Coordinates are at most 264, so the casts to short always fit.
                short x_Start = (short)nudASCII_X.Value;
                short y_Start = (short)nudASCII_Y.Value;

                //先預覽 ASCII 影像
                PreviewASCII_Sub(true);

                // The API receives the text and start point. The preview call above has also
                // written sendImage.
                ktAPI.SendASCII(txtASCII_String.Text, x_Start, y_Start, SelectEPDItem.PanelSize);
            }
            catch { }
        }

        //清除 ASCII 影像
        private void btnEraseASCII_Click(object sender, EventArgs e)
        {
            string eraserStr = "";
           
            if (ktAPI == null) return;

            try
            {
                short x_Start = (short)nudASCII_X.Value;
                short y_Start = (short)nudASCII_Y.Value;
                // Builds a string of spaces as long as the current text, e.g. "ABC" gives three
                // spaces, sent at the same point to blank it.
                eraserStr = eraserStr.PadRight(txtASCII_String.Text.Length);

                if (ktAPI != null)
                {
                    ktAPI.SendASCII(eraserStr, x_Start, y_Start, SelectEPDItem.PanelSize);
                }
            }
            catch { }
        }

        //預覽 ASCII 影像
        private bool PreviewASCII_Sub(bool isSave)
        {
            try
            {
                // Blank or whitespace-only text gives false and leaves the preview unchanged.
                if (txtASCII_String.Text.Trim() == "") return false;

                Bitmap b;
                // With no preview yet, text is drawn on a new bitmap of the panel size. Otherwise
                // sendImage is read back as the background, so the text lands on whatever was last
                // written there, which may differ from what pbPreview shows.
                if (pbPreview.Image == null)
                {
                    b = new Bitmap(SelectEPDItem.Width, SelectEPDItem.Height);
                }
                else
                {
                    Image imgConvert = KitTool_api.ReadImage(sendImage);
                    // Rotate180FlipX amounts to a vertical flip. sendImage is kept upside down
                    // relative to the screen, so it is flipped for display here and flipped back
                    // before saving. libgdiplus (Mono) does not flip a bitmap that has been drawn
                    // on, so the image read is flipped, and a copy of b before saving.
                    imgConvert.RotateFlip(RotateFlipType.Rotate180FlipX);
                    b = new Bitmap(imgConvert, imgConvert.Width, imgConvert.Height);
                    imgConvert.Dispose();
                }
                // An 8-pixel font. The white box below assumes 8 pixels per character, e.g. 15
                // characters clear 120 x 8 pixels.
                Font fontASCII = new Font("Courier New", 8, GraphicsUnit.Pixel);

                StringFormat straightForm = StringFormat.GenericDefault;
                // Trailing spaces are measured, so padded text is laid out at its full width.
                straightForm.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
              
                Graphics g = Graphics.FromImage(b);

                SizeF w = new SizeF(txtASCII_String.Text.Length * 8, 8);

                g.FillRectangle(new SolidBrush(Color.White), (int)nudASCII_X.Value, (int)nudASCII_Y.Value, w.Width, w.Height);

                g.DrawString(txtASCII_String.Text, fontASCII, new SolidBrush(Color.Black), (int)nudASCII_X.Value, (int)nudASCII_Y.Value, straightForm);
                
                g.Flush();
                // pbPreview gets a clone, so disposing b does not affect the displayed image.
                pbPreview.Image = (Image)b.Clone();
                if (isSave)
                {
                    b = (Bitmap)b.Clone();
                    b.RotateFlip(RotateFlipType.Rotate180FlipX);
                    b.Save(sendImage);
                }
                b.Dispose();
                g.Dispose();

                return true;
            }
            catch (Exception ex)
            {
                ShowMsgSub("System|PreviewASCIIError: " + ex.Message);
                return false;
            }

        }

        /// <summary>
        /// 字串加入空格
        /// </summary>
        private string SpacedString(string myOldString)
        {
            // Puts one space between characters: "AB" becomes "A B", and an empty string stays
            // empty.
            StringBuilder sb = new StringBuilder("");
            foreach (char c in myOldString.ToCharArray())
            {
                sb.Append(c.ToString() + ' ');
            }
            string myNewString = "";
            if (sb.Length > 0)
                myNewString = sb.ToString().Substring(0, sb.Length - 1);
            return myNewString;
        }


        #endregion

        #region slideshow

        //slideshow-送出影像
        private void btnLoadSlideShow_Click(object sender, EventArgs e)
        {
            if (ktAPI == null) return;

            try
            {
                if (!OpenExistFileSub())
                { return; }
                if (ktAPI != null)
                {
                    // The slot index comes from nudSlideShowIndex (0 to 3).
                    ktAPI.SendSlideshowImage(sendImage, SelectEPDItem.PanelSize, (byte)nudSlideShowIndex.Value, SelectKit);
                }
            }
            catch { }
        }

        //Slideshow-Swith On
        private void btnSlideShowOn_Click(object sender, EventArgs e)
        {
            try
            {
                if (ktAPI != null)
                {
                    // The interval is 5 to 60 seconds; the start and end slides are 0 to 3, all
                    // passed as bytes.
                    ktAPI.SlideshowSwitch(
                        SelectEPDItem.PanelSize,
                        (byte)nudSlideshowInterval.Value,
                        (byte)nudStart.Value,
                        (byte)nudEnd.Value
                    );
                }
            }
            catch { }
        }

        //Slideshow-Swith Off
        private void btnSlideShowOff_Click(object sender, EventArgs e)
        {
            try
            {
                if (ktAPI != null)
                {
                    // All zeros for interval, start and end is what turns the slideshow off here.
                    ktAPI.SlideshowSwitch(
                        SelectEPDItem.PanelSize, 0, 0, 0);
                }
            }
            catch { }
        }
        #endregion

        #region Drawing

        /// <summary>
        /// 預覽繪圖
        /// </summary>
        private void btnPreviewDrawing_Click(object sender, EventArgs e)
        {
            PreviewDrawingSub(false);
        }

        //送出繪圖
        private void btnSendDrawing_Click(object sender, EventArgs e)
        {
            if (ktAPI == null) return;
            // PreviewDrawingSub(true) must write and convert sendImage before SendImage reads it.
            PreviewDrawingSub(true);

            ktAPI.SendImage(sendImage, SelectEPDItem.PanelSize, SelectKit);
        }

        //預覽繪圖
        private void PreviewDrawingSub(bool isSave)
        {
            // Starts from a fresh canvas each time, cleared to white below, unlike the ASCII
            // preview, which layers onto sendImage.
            Bitmap b = new Bitmap(SelectEPDItem.Width, SelectEPDItem.Height);
            Graphics g = Graphics.FromImage(b);
            Brush br = new SolidBrush(Color.Black);

            try
            {
                g.Clear(Color.White);

                int sx = (int)nudDrawingX0.Value;
                int sy = (int)nudDrawingY0.Value;
                // w and h hold the end point, not a size. The rectangle and ellipse take their
                // size as the difference, e.g. start (10,10) and end (190,86) give 180 x 76.
                int w = (int)nudDrawingX1.Value;
                int h = (int)nudDrawingY1.Value;

                if (rbLine.Checked)
                {
                    // A line runs straight from the start point to the end point.
                    g.DrawLine(new Pen(br), sx, sy, w, h);
                }
                else if (rbBox.Checked)
                {
                    g.DrawRectangle(new Pen(br), sx, sy, w - sx, h - sy);
                }
                else if (rbCircle.Checked)
                {
                    g.DrawEllipse(new Pen(br), sx, sy, w - sx, h - sy);
                }

                pbPreview.Image = (Image)b.Clone();

                gbPreview.Text = "Preview (" + b.Width + "x" + b.Height + ")";

                if (isSave)
                {
                    // Saved without the vertical flip used in the ASCII path, then converted in
                    // place for the panel size.
                    b.Save(sendImage);
                    KitTool_api.ConvertImageTo1bit(sendImage, sendImage, SelectEPDItem.PanelSize);
                }

                b.Dispose();
                g.Dispose();
            }
            catch (Exception ex)
            {
                ShowMsgSub("System|PreviewDrawingError: " + ex.Message);
            }

        }

        //開啟影像
        private void LoadImage_Click(object sender, EventArgs e)
        {
            // Bound to the Load Image buttons on both the Drawing and the ASCII tabs; both send
            // the file as a full image.
            if (ktAPI == null) return;

            try
            {
                if (!OpenExistFileSub())
                { return; }

                ktAPI.SendImage(sendImage, SelectEPDItem.PanelSize, SelectKit);
            }
            catch (Exception ex)
            {
                ShowMsgSub("System|LoadImageError: " + ex.Message);
            }
        }

        //開啟存在影像檔
        private bool OpenExistFileSub()
        {
            try
            {
                OpenFileDialog dlgOpenFile = new OpenFileDialog();
                dlgOpenFile.CheckFileExists = true;
                dlgOpenFile.CheckPathExists = true;
                dlgOpenFile.InitialDirectory = imgFolder;
                dlgOpenFile.Filter = "Image file(*.bmp,*.jpg,*.png)|*.bmp;*.jpg;*.png|All file(*.*)|*.*";

                if (dlgOpenFile.ShowDialog() == DialogResult.OK)
                {
                    // The chosen file is converted into sendImage, overwriting whatever was last
                    // sent.
                    KitTool_api.ConvertImageTo1bit(dlgOpenFile.FileName, sendImage, SelectEPDItem.PanelSize);

                    //將影像轉到 bitmap 轉換成 bugon bit map
                    Image imgConvert = KitTool_api.ReadImage(sendImage);
                    // Flipped for display, as in PreviewASCII_Sub; the file itself is left as
                    // converted.
                    imgConvert.RotateFlip(RotateFlipType.Rotate180FlipX);
                    Bitmap b1 = new Bitmap(imgConvert, imgConvert.Width, imgConvert.Height);
                    imgConvert.Dispose();

                    gbPreview.Text = "Preview (" + b1.Width + "x" + b1.Height + ")";
                    // pbPreview gets a clone, since b1 is disposed right after.
                    pbPreview.Image = (Image)b1.Clone();
                    b1.Dispose();

                    return true;
                }
            }
            catch (Exception ex)
            {
                ShowMsgSub("System|OpenExistFileError: " + ex.Message);
            }

            // Reached on cancel or after a logged error.
            return false;
        }

        #endregion

        private void tpSlideShow_Click(object sender, EventArgs e)
        {

        }

        #region debug mode

        /// <summary>
        /// 顯示收發封包的詳細訊息
        /// </summary>
        private void formMain_KeyDown(object sender, KeyEventArgs e)
        {
            //Debug Mode = true
            if (e.KeyCode == Keys.D)
            {
                // KeyPreview is set on the form, so Alt+D toggles the debug panel even when a
                // child control has focus.
                if (e.Alt) { panDebug.Visible = !panDebug.Visible; }
            }
        }

        private void rtbSystem_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 指令傳送間隔
        /// </summary>
        private void nudSendPacketInterval_ValueChanged(object sender, EventArgs e)
        {
            // Keeps a live API in step with the control; Connect copies the value when a new API
            // is made.
            if (ktAPI != null) { ktAPI.SendPacketInterval = (int)nudSendPacketInterval.Value; }
        }

        #endregion
    }
}
