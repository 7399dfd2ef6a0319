/*
 * Drives an e-paper kit over a serial port with a small framed protocol: every frame starts with
 * 0xB3 and carries its own total length, a two-byte address, a command byte, an optional payload
 * and an XOR checksum. Public calls build frames in SendPacket and queue them in queSend, where a
 * send thread writes them one at a time with a pause after each. Incoming bytes go from the port's
 * DataReceived handler into queReceived, where a receive thread cuts them into checked frames and
 * hands each one to the thread pool. There the frame either continues an upload handshake (a Clear
 * reply sends the Load frames, a Load reply sends Show) or is raised through OnPacketResponse.
 * Image uploads read the raw rows of a 1-bit BMP such as ConvertImageTo1bit saves and split them
 * into chunks, which wait in SendMatrix until the kit answers the Clear command. ConnectCOMport
 * must run first, and frames are written only once its timer has marked the link connected.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Management;
using System.Collections;
using System.Collections.Generic;



namespace EPD_Kit_Tool
{
        /// <summary>
        /// EpaperAPI class
        /// </summary>
        public class KitTool_api
        {
            //==[frame data]==[frame info]==
            //data sample: { B3 06 00 01 10 A4 }
            //frame header: [1 Byte][0xB3]
            //frame length: [1 Byte][example 6]
            //frame ADDR: [2 Bytes][example 0x0001]
            //CommandType: [1 Byte][example 0x10] 
            //frame payload: [0 Byte][X Bytes]
            //frame CRC: [1 Byte][XOR of all previous bytes]

            const int FRAME_HEADER = 0;     //0xB3;
            /// <summary>
            /// Byte offsets within a frame. The checksum has no fixed offset: it is always the last
            /// byte, at the frame length minus one.
            /// </summary>
            const int FRAME_LEN = 1;        //Frame Length;
            const int FRAME_ID_HI = 2;      //ADDR
            const int FRAME_ID_LO = 3;      //ADDR
            const int FRAME_CMD = 4;        //Send Command
            const int FRAME_PAYLOAD_INDEX = 5;      //Pauload bytes

            //KIT info
            const string TIBOARDNAME = "BoosterPack";
            const string PDIBOARDNAME = "EPD extension board";
            /// <summary>
            /// Payload chunks of the image being uploaded. ImageToMatrix fills them on the caller's
            /// thread, and SendMatrixData reads them on a thread-pool thread when the kit answers
            /// the Clear command, so a second upload started before that reply replaces the chunks
            /// of the first.
            /// </summary>
            private readonly List<byte[]> SendMatrix = new List<byte[]>();

            // Each queue is filled on one thread and emptied on another, so every call on it takes
            // its SyncRoot lock.
            private readonly Queue queReceived = Queue.Synchronized(new Queue());
            /// <summary>
            /// Holds whole frames as byte arrays, each already carrying its checksum.
            /// </summary>
            private readonly Queue queSend = Queue.Synchronized(new Queue());

            /// <summary>
            /// Loop flag of both worker threads; ThreadProcessInit sets it and DisposeThread clears
            /// it.
            /// </summary>
            private bool IsRunThreadProcess;
            /// <summary>
            /// One-shot timer that marks the link connected 500 ms after the port opens; each
            /// ConnectCOMport makes a new one.
            /// </summary>
            private System.Timers.Timer tmrConnect;


            /// <summary>
            /// Replaced on each ConnectCOMport and set to null by DisconnectCOMport; the worker
            /// threads read it without a lock.
            /// </summary>
            private SerialPort_Kernel serialPort;

            //此兩個為Serial port處理訊息Thread
            private Thread ThreadReceive;
            private Thread ThreadSend;
            /// <summary>
            /// Gate for the send thread. While it is false, queued frames stay in queSend and
            /// nothing is written. The connect timer or the IsConnected setter sets it, and
            /// DisconnectCOMport clears it.
            /// </summary>
            private bool _IsConnected;
            /// <summary>
            /// Name last passed to ConnectCOMport; DisconnectCOMport empties it when it disposes a
            /// port.
            /// </summary>
            private string _COMport = "COM1";

            /// <summary>
            /// Defaults to TI_LaunchPad; no code of this class assigns it.
            /// </summary>
            public enumKitNo KitNo = enumKitNo.TI_LaunchPad;

            /// <summary>
            /// Raised on a thread-pool thread with the parsed Packet_t for each valid frame whose
            /// command is not one of the upload handshake steps 0x20, 0x21, 0x30, 0x31, 0x40, 0x41,
            /// 0x50 or 0x51.
            /// </summary>
            public event eventHandler OnPacketResponse;
            /// <summary>
            /// Raised on the connect timer's thread, 500 ms after a successful ConnectCOMport.
            /// </summary>
            public event eventHandler OnConnected;
            /// <summary>
            /// Raised at the end of every DisconnectCOMport, even when no port was open.
            /// </summary>
            public event eventHandler OnDisconnected;
            /// <summary>
            /// Raised with one log line for each frame written or received: name|--&gt;|hex bytes
            /// for sent frames and name|&lt;--|hex bytes for received ones.
            /// </summary>
            public event eventHandler OnPacketMsg;
            /// <summary>
            /// Raised with error text from some of the catch blocks; many others swallow errors
            /// without raising it.
            /// </summary>
            public event eventHandler OnDebugMsg;


            #region [ Public methods ]

            #region [ Define API function ]

            /// <summary>
            /// Every event passes a single object: a string for the message events, a Packet_t for
            /// OnPacketResponse and this instance for OnConnected and OnDisconnected.
            /// </summary>
            public delegate void eventHandler(object sender);

            #endregion [ Define API function ]

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="COMport"></param>
            public KitTool_api(string COMport)
            {
                // No handler can be attached while the constructor runs, so a failure here is not
                // reported through OnDebugMsg. A caller can watch OnConnected or call
                // ConnectCOMport again.
                try
                {
                    ConnectCOMport(COMport);
                }
                catch (Exception ex)
                {
                    if (OnDebugMsg != null) OnDebugMsg("RalvoNex_API Error: " + ex.Message);
                }
            }

            /// <summary>
            /// Returns true once the port is open and the connect timer runs, and false when
            /// opening or setting up the port throws. The worker threads started here keep running
            /// even after a false result, until DisposeThread stops them.
            /// </summary>
            public bool ConnectCOMport(string COMname)
            {
                // The name is stored even if the connection then fails.
                _COMport = COMname;

                try
                {
                    // The worker threads are started before the port is opened. They start again
                    // on every call, so those of an earlier call are stopped and the old port is
                    // disposed first.
                    if (ThreadReceive != null) DisposeThread();
                    ThreadProcessInit();
                    if (serialPort != null) serialPort.Dispose();
                    serialPort = new SerialPort_Kernel();

                    serialPort.PortName = COMname;
                    serialPort.BaudRate = 115200;
                    serialPort.DtrEnable = true;
                    serialPort.RtsEnable = true;
                    serialPort.DiscardNull = true;
                    serialPort.ReadBufferSize = 10240;
                    serialPort.WriteBufferSize = 10240;
                    // The 10 KB buffers and a one-second write timeout apply to each Write done by
                    // the send thread. A write that cannot finish within the second throws, and
                    // the send thread then loses that frame.
                    serialPort.WriteTimeout = 1000;
                    // Both handlers receive a plain object; serialPort_DataReceived casts it to
                    // the byte array that was read.
                    serialPort.DataReceived += new SerialPort_Kernel.SerialDataReceivedEventHandler(serialPort_DataReceived);

                    serialPort.ErrorReceived += new SerialPort_Kernel.SerialPortErrorEventHandler(serialPort_ErrorReceived);

                    if (serialPort.IsOpen == false) serialPort.Open();
                    // A port that did not open is no connection: false is returned and
                    // OnConnected is not raised.
                    if (serialPort.IsOpen == false) throw new IOException("Comm Port Can Not Be Opened");

                    // Bytes left from before the open are discarded, so the receive thread starts
                    // on a fresh stream.
                    serialPort.DiscardInBuffer();
                    serialPort.DiscardOutBuffer();
                    // The link counts as connected only when this timer fires 500 ms later; until
                    // then the send thread holds queued frames back.
                    tmrConnect = new System.Timers.Timer(500);
                    tmrConnect.Elapsed += new System.Timers.ElapsedEventHandler(tmrConnect_Elapsed);
                    tmrConnect.Start();

                    return true;
                }
                catch (Exception ex)
                {
                    if (OnDebugMsg != null) OnDebugMsg("Connect Error: " + ex.Message);
                    return false;
                }
            }

            /// <summary>
            /// Tears down in order: timer, worker threads, queues, then the port, so both worker
            /// threads are stopped before the port is disposed.
            /// </summary>
            public void DisconnectCOMport()
            {
                if (tmrConnect != null)
                {
                    tmrConnect.Stop();
                    tmrConnect.Dispose();
                }

                DisposeThread();
                _IsConnected = false;
                // Frames still waiting are dropped here and are not sent after a later reconnect.
                queSend.Clear();
                queReceived.Clear();

                if (serialPort != null)
                {
                    try
                    {
                        if (serialPort.IsOpen)
                        {
                            serialPort.DiscardInBuffer();
                            serialPort.DiscardOutBuffer();
                        }
                        serialPort.Dispose();
                    }
                    catch (Exception ex)
                    {
                        if (OnDebugMsg != null) OnDebugMsg("Disconnect Error: " + ex.Message);
                    }
                    finally
                    {
                        serialPort = null;
                        _COMport = "";
                    }
                }

                if (OnDisconnected != null) OnDisconnected(this);
            }


            /// <summary>
            /// Does the same as DisconnectCOMport, so it also raises OnDisconnected.
            /// </summary>
            public void Dispose()
            {
                DisconnectCOMport();
            }

            #endregion [ Public methods ]

            /// <summary>
            /// Returns the port names that the serial layer lists; nothing here checks which of
            /// them has a kit attached.
            /// </summary>
            public static string[] DetectUSB_COMport()
            {
                return SerialPort_Kernel.GetPortNames();
            }

            #region [ Thread ]

            private void DisposeThread()
            {
                try
                {
                    IsRunThreadProcess = false;

                    // Both threads normally block in Monitor.Wait, so clearing the flag alone
                    // would not stop them; Abort forces them out. If a thread was never created,
                    // Join throws a null exception, and that ends up in the catch below.
                    try { ThreadSend.Abort(); }
                    catch { }
                    try { ThreadReceive.Abort(); }
                    catch { }

                    Thread.Sleep(100);
                    ThreadSend.Join();
                    ThreadReceive.Join();
                }
                catch (Exception ex)
                {
                    if (OnDebugMsg != null) OnDebugMsg("DisposeThread Error: " + ex.Message);
                }
            }


            /// <summary>
            /// Starts fresh receive and send threads as background threads, so they do not keep the
            /// process alive. The flag is set first, because each loop checks it before its first
            /// pass.
            /// </summary>
            private void ThreadProcessInit()
            {
                IsRunThreadProcess = true;
                ThreadReceive = new Thread(ThreadReceiveSub);
                ThreadReceive.IsBackground = true;
                ThreadReceive.Priority = ThreadPriority.Normal;
                ThreadReceive.Start();

                ThreadSend = new Thread(ThreadSendSub);
                ThreadSend.IsBackground = true;
                // The send thread runs above normal priority, while the receive thread runs at
                // normal priority.
                ThreadSend.Priority = ThreadPriority.AboveNormal;
                ThreadSend.Start();
            }

            /// <summary>
            /// Runs on a thread-pool thread. The timer is stopped first because a
            /// System.Timers.Timer repeats by default. The flag is then set and OnConnected is
            /// raised on that thread, not on the caller's.
            /// </summary>
            private void tmrConnect_Elapsed(object sender, ElapsedEventArgs e)
            {
                tmrConnect.Stop();
                try
                {
                    _IsConnected = true;

                    if (OnConnected != null) OnConnected(this);
                    tmrConnect.Dispose();
                }
                catch { }
            }

            #endregion [ Thread ]

            #region [ Private methods ]

            //kit info
            public string COMport
            {
                get
                {
                    return _COMport;
                }
            }
            /// <summary>
            /// The setter lets a caller pause or resume writing by hand. False makes the send
            /// thread leave frames in queSend, and true lets it write them.
            /// </summary>
            public bool IsConnected
            {
                get
                {
                    return _IsConnected;
                }
                set
                {
                    _IsConnected = value;
                }
            }

            private int _SendPacketInterval = 20; //ms
            /// <summary>
            /// Milliseconds the send thread sleeps after each frame, 20 by default. The image sends
            /// overwrite it with the device's Transmit_interval. The value is read on every frame,
            /// so a change applies from the next frame on.
            /// </summary>
            public int SendPacketInterval
            {
                get
                {
                    return _SendPacketInterval;
                }
                set
                {
                    _SendPacketInterval = value;
                }
            }

            #endregion [ Private methods ]

            #region :: RalvoNex API ::

            /// <summary>
            /// Serialized ASCIIInfo_t built by SendASCII. It is sent later, from a thread-pool
            /// thread, when the kit answers Clear_ASCII, so a second SendASCII before that reply
            /// replaces it.
            /// </summary>
            private byte[] AscOutput;



            /// <summary>
            /// Send ASCII to Launchpad
            /// </summary>
            /// <param name="str">ASCII test</param>
            /// <param name="x">x address </param>
            /// <param name="y">y address </param>
            /// <param name="size">panel size </param>
            public void SendASCII(string str, short x, short y, enumPanelSize size)
            {
                // Two payloads are built. data, a 4-byte ImageInfo_t with count and index zero,
                // goes out now with Clear_ASCII, while the 20-byte text record waits in AscOutput
                // for the kit's reply.
                try
                {
                    byte[] data;
                    ImageInfo_t ImInfo = new ImageInfo_t();
                    ImInfo.PanelType = (byte)size;
                    ImInfo.ImageTotalCount = 0;
                    ImInfo.ImageIndex = 0;

                    data = StructSerialize(ImInfo);

                    // The newline is part of the text that is sent. ascBytes is 16 bytes long, so
                    // text of more than 15 characters overflows it; the exception is swallowed and
                    // nothing is sent.
                    str += "\n";
                    char[] ch = str.ToCharArray();
                    ASCIIInfo_t asc = new ASCIIInfo_t();
                    asc.ascBytes = new byte[16];
                    // Each char is cast to a byte, which keeps only its low 8 bits. For "Hi" the
                    // record starts 48 69 0A, followed by 13 zero bytes.
                    for (int i = 0; i < ch.Length; i++)
                        asc.ascBytes[i] = (byte)ch[i];

                    // x and y are 16-bit panel coordinates that are serialized right after the 16
                    // text bytes.
                    asc.x = x;
                    asc.y = y;

                    AscOutput = StructSerialize(asc);

                    //(0x30) CMD Clear_ASCII
                    SendPacket(0, 0x30, data, true);
                }
                catch { }
            }


            /// <summary>
            /// Send Image
            /// </summary>
            /// <param name="ImageFile">Image file name</param>
            /// <param name="size">panel size</param>
            /// <param name="Deviceobj">Device</param>
            public void SendImage(string ImageFile, enumPanelSize size, MCUDeviceItemObject Deviceobj)
            {
                // There is no try here, so a null Deviceobj throws to the caller. A failed
                // conversion returns null and nothing is sent, but the send interval is still
                // changed.
                byte[] data = ImageToMatrix(0, ImageFile, size, 0, Deviceobj.payload_length);
                SendPacketInterval = Deviceobj.Transmit_interval;

                if (data != null)
                {
                    // Only the Clear_Image frame goes out now; the chunk frames follow when the
                    // kit replies to it, in ThreadReceiveProcess.
                    SendPacket(0, 0x20, data, true); //Clear_Image
                }
            }



            /// <summary>
            /// Send Custom Image
            /// </summary>
            /// <param name="ImageFile">Image file name</param>
            /// <param name="size">panel size</param>
            /// <param name="ImageIndex">Image Index</param>
            /// <param name="Deviceobj">Device</param>
            public void SendCustomImage(string ImageFile, enumPanelSize size, byte ImageIndex, MCUDeviceItemObject Deviceobj)
            {
                // Follows the same flow as SendImage, with commands 0x40 to 0x42 and ImageIndex
                // placed in the ImageInfo_t header.
                byte[] data = ImageToMatrix(0, ImageFile, size, ImageIndex, Deviceobj.payload_length);
                SendPacketInterval = Deviceobj.Transmit_interval;

                if (data != null)
                    SendPacket(0, 0x40, data, true); //Clear_Custom
            }


            /// <summary>
            /// Show Custom Image with index
            /// </summary>
            /// <param name="size">panel size</param>
            /// <param name="ImageIndex">Image Index</param>
            public void ShowIndexCustomImage(enumPanelSize size, byte ImageIndex)
            {
                try
                {
                    // A single frame with no upload behind it. Its reply is not a handshake step,
                    // so it reaches OnPacketResponse.
                    ImageInfo_t ImInfo = new ImageInfo_t();
                    ImInfo.PanelType = (byte)size;
                    ImInfo.ImageTotalCount = 0;
                    ImInfo.ImageIndex = ImageIndex;

                    byte[] data = StructSerialize(ImInfo);

                    if (data != null)
                        SendPacket(0, 0x43, data, true); //Show_Custom_Index
                }
                catch { }
            }



            /// <summary>
            /// Send Slideshow Image
            /// </summary>
            /// <param name="ImageFile">Image file name</param>
            /// <param name="size">panel size</param>
            /// <param name="ImageIndex">Image Index</param>
            /// <param name="Deviceobj">Device</param>
            public void SendSlideshowImage(string ImageFile, enumPanelSize size, byte ImageIndex, MCUDeviceItemObject Deviceobj)
            {
                // Follows the same flow as SendImage, with commands 0x50 to 0x52 and the slide's
                // ImageIndex in the header.
                byte[] data = ImageToMatrix(0, ImageFile, size, ImageIndex, Deviceobj.payload_length);
                SendPacketInterval = Deviceobj.Transmit_interval;

                if (data != null)
                    SendPacket(0, 0x50, data, true); //Clear_Slide

            }

            /// <summary>
            /// Slideshow command. Time above 3 switches the slideshow on, otherwise off.
            /// </summary>
            /// <param name="size">panel size</param>
            /// <param name="time">Time Setting</param>
            /// <param name="StartIndex">Image Start index</param>
            /// <param name="EndIndex">Image End Index</param>
            public void SlideshowSwitch(enumPanelSize size, byte time, byte StartIndex, byte EndIndex)
            {
                try
                {
                    // Both commands carry the same 4-byte payload; only the command byte differs.
                    // For time 5 the command 0x53 is sent, and for time 3 the command 0x54.
                    SlideshowInfo_t SsInfo = new SlideshowInfo_t();
                    SsInfo.Time = time;
                    SsInfo.PanelType = (byte)size;
                    SsInfo.ImageSOF = StartIndex;
                    SsInfo.ImageEOF = EndIndex;

                    byte[] data = StructSerialize(SsInfo);

                    if (time > 3)
                        SendPacket(0, 0x53, data, true);
                    else
                        SendPacket(0, 0x54, data, true);
                }
                catch { }
            }

            /// <summary>
            /// Clear All flash memory in EPD board 
            /// </summary>
            public void ClearAllFlash()
            {
                // A command without payload makes a 6-byte frame: header, length 6, address
                // 0x0000, command and checksum.
                SendPacket(0, 0x61, null, true);
            }


            /// <summary>
            /// Trigger the LED on Launchpad 
            /// </summary>
            public void TriggerLED()
            {
                // The reply reaches OnPacketResponse like any other command that is not a
                // handshake step.
                SendPacket(0, 0x62, null, true);
            }


            /// <summary>
            /// Get Kit ID
            /// </summary>
            public void GetKitID()
            {
                // Sent as B3 06 00 00 10 A5, because B3 XOR 06 XOR 00 XOR 00 XOR 10 is A5. The
                // reply goes to OnPacketResponse and is logged as Kit_ID.
                SendPacket(0, 0x10, null, true);
            }


            /// <summary>
            /// Get temperture from EPD sensor.
            /// </summary>
            public void GetTemperature()
            {
                // PrintPacketString logs the first payload byte of the reply as degrees Celsius.
                SendPacket(0, 0x11, null, true);
            }

            /// <summary>
            /// Check EPD board is connected
            /// </summary>
            public void GetEPD_Board()
            {
                // A reply payload byte of zero is logged as no extension board connected.
                SendPacket(0, 0x12, null, true);
            }


            /// <summary>
            /// Get firmware version
            /// </summary>
            public void GetFW_Version()
            {
                // The four payload bytes of the reply are logged as the characters of the firmware
                // version text.
                SendPacket(0, 0x1F, null, true);
            }

            /// <summary>
            /// Reload all image to Launchpad flash memory.
            /// </summary>
            public void Reload()
            {
                SendPacket(0, 0x60, null, true);
            }



            /// <summary>
            /// Convert Image to matrix.
            /// </summary>
            /// <param name="TagID"></param>
            /// <param name="ImageFile">Image file name</param>
            /// <param name="size">panel size</param>
            /// <param name="ImageIndex">Image Index</param>
            /// <param name="payload_length">payload</param>
            /// <returns>Success:matrix packet ; fail:null.</returns>
            private byte[] ImageToMatrix(ushort TagID, string ImageFile, enumPanelSize size, byte ImageIndex, int payload_length)
            {
                // Splits the raw rows from GenSendBytes into chunks of payload_length bytes, all
                // of them full except possibly the last, and stores them in SendMatrix for
                // SendMatrixData. It returns only the 4-byte ImageInfo_t header that goes with the
                // Clear command. Null means the file could not be read or payload_length was zero;
                // both throw into the catch below.
                try
                {
                    int i;
                    // SendMatrix is cleared first, so a failed conversion leaves it empty instead
                    // of holding the previous image's chunks.
                    SendMatrix.Clear();
                    int pFirst = 0;

                    byte[] tempData = GenSendBytes(ImageFile);
                    // Example: 15000 bytes with payload_length 16 give size_temp 937 and Residue
                    // 8, so 938 chunks are made and the last one has 8 bytes. 1536 bytes give 96
                    // chunks of 16 bytes and no short chunk.
                    int Residue = tempData.Length % payload_length;
                    int size_temp = tempData.Length / payload_length;

                    if (Residue > 0)
                        size_temp += 1;

                    // With no remainder the last chunk is also full, so Residue becomes the full
                    // length for the else branch below.
                    if (Residue == 0)
                        Residue = payload_length;

                    for (i = 0; i < size_temp; i++)
                    {
                        byte[] packet;
                        // Every chunk but the last is full. pFirst only advances in this branch,
                        // because the last chunk ends the loop.
                        if (i < size_temp - 1)
                        {
                            packet = new byte[payload_length];
                            Array.Copy(tempData, pFirst, packet, 0, payload_length);
                            pFirst += payload_length;
                        }
                        else//Residue
                        {
                            packet = new byte[Residue];
                            Array.Copy(tempData, pFirst, packet, 0, Residue);
                        }

                        SendMatrix.Add(packet);
                    }

                    ImageInfo_t ImInfo = new ImageInfo_t();
                    ImInfo.PanelType = (byte)size;
                    // ImageTotalCount tells the kit how many Load frames follow; it is cast to
                    // short because ImageInfo_t stores it in two bytes.
                    ImInfo.ImageTotalCount = (short)SendMatrix.Count;
                    ImInfo.ImageIndex = ImageIndex;

                    return StructSerialize(ImInfo);
                }
                catch
                {
                    return null;
                }

            }

            /// <summary>
            /// Convert Image to 1-bit
            /// </summary>
            /// <param name="ImageFilePath">input file path</param>
            /// <param name="saveFilePath">auto-save file path</param>
            /// <param name="Size">Panel Size</param>
            /// <returns>1-bit format bitmap.</returns>
            public static Bitmap ConvertImageTo1bit(string ImageFilePath, string saveFilePath, enumPanelSize Size)
            {
                // Scales any readable image to the pixel size of the chosen panel and thresholds
                // it to two levels, saving it as a BMP when saveFilePath is given. The caller owns
                // the returned bitmap and has to dispose it. Null comes back when the file cannot
                // be read, because the first use of sourceBitmap then throws into the empty catch.
                Bitmap sourceBitmap = null;
                Bitmap tempBitmap = null;
                Bitmap retBitmap = null;
                int width = 0, height = 0;

                try
                {
                    sourceBitmap = (Bitmap)ReadImage(ImageFilePath);
                    // All four panel widths are multiples of 8, so each row fills whole bytes,
                    // which matches the Width / 8 bytes per row that GenSendBytes reads.
                    if (Size == enumPanelSize.EPD144)
                    {
                        width = 128;
                        height = 96;
                    }
                    else if (Size == enumPanelSize.EPD20)
                    {
                        width = 200;
                        height = 96;
                    }
                    else if (Size == enumPanelSize.EPD27)
                    {
                        width = 264;
                        height = 176;
                    }
                    else if (Size == enumPanelSize.EPD441)
                    {
                        width = 400;
                        height = 300;
                    }

                    // Portrait images are turned a quarter turn to fit the landscape panel. The
                    // scaling below stretches the image to the panel size without keeping its
                    // aspect ratio.
                    if (sourceBitmap.Height > sourceBitmap.Width)
                        sourceBitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    // A BMP stores its rows bottom-up, so this flip makes the rows GenSendBytes
                    // reads from the file come out in panel order. It comes before the scaling,
                    // as libgdiplus (Mono) does not flip a bitmap that has been drawn on.
                    sourceBitmap.RotateFlip(RotateFlipType.Rotate180FlipX);


                    tempBitmap = new Bitmap(sourceBitmap, width, height);

                    int lineBytes = tempBitmap.Width;
                    int lineNum = tempBitmap.Height;

                    // Bytes per packed row, rounded up: 200 pixels give 25 bytes, and 264 pixels
                    // give 33.
                    int retLineBytes = (tempBitmap.Width + 7) / 8;

                    retBitmap = new Bitmap(lineBytes, lineNum, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);

                    // LockBits gives direct access to the packed rows; each row is built in ret
                    // and then copied in whole.
                    System.Drawing.Imaging.BitmapData bmpData = retBitmap.LockBits(new Rectangle(0, 0, lineBytes, lineNum), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);

                    for (int y = 0; y < lineNum; y++)
                    {
                        byte[] ret = new byte[retLineBytes];
                        for (int x = 0; x < lineBytes; x++)
                        {
                            // Pixels with a brightness of at least 0.5 become bit 1, and darker
                            // pixels become bit 0.
                            int b = tempBitmap.GetPixel(x, y).GetBrightness() < 0.5 ? 0 : 1;
                            // Bits are packed most significant first: pixel x = 10 lands in ret[1]
                            // with mask 0x80 >> 2 = 0x20.
                            ret[x / 8] |= (byte)((b == 0x00 ? 0x00 : 0x80) >> (x % 8));
                        }
                        // Each row is written at Scan0 plus Stride times y, because Stride
                        // includes the padding up to 4 bytes. The sum is taken in 64 bits, so
                        // the pointer is kept whole in a 64-bit process.
                        Marshal.Copy(ret, 0, (IntPtr)((long)bmpData.Scan0 + bmpData.Stride * y), ret.Length);

                    }
                    // Unlocking commits the written rows to the bitmap before it is saved or
                    // returned.
                    retBitmap.UnlockBits(bmpData);

                    if (saveFilePath != null)
                    {
                        retBitmap.Save(saveFilePath, System.Drawing.Imaging.ImageFormat.Bmp);
                    }
                }
                catch { }
                finally
                {
                    if (sourceBitmap != null) sourceBitmap.Dispose();
                    if (tempBitmap != null) tempBitmap.Dispose();
                }

                return retBitmap;
            }


            /// <summary>
            /// Returns the packed 1-bit pixel rows of a BMP file in file order, with the row
            /// padding removed, or null if any step fails. The dimensions come from decoding the
            /// image, but the bytes are read raw from the file, so the result matches the picture
            /// only for a 1-bit BMP whose pixel data starts at offset 62.
            /// </summary>
            public static byte[] GenSendBytes(string BMPfile)
            {
                int Width = 0;
                int Height = 0;
                byte[] imageByte;
                byte[] data = null;
                int nByteCount = 0;
                List<byte> blist = new List<byte>();

                try
                {
                    // Only Width and Height are taken from the decoded image, which is disposed
                    // right after.
                    Bitmap source = new Bitmap(ReadImage(BMPfile));
                    Width = source.Width;
                    Height = source.Height;
                    source.Dispose();

                    FileStream srcfile = new FileStream(BMPfile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 8046);
                    // 62 is the 14-byte file header, plus the 40-byte info header, plus a
                    // two-entry palette of 4 bytes per entry; in a 1-bit BMP with that layout,
                    // this is where the pixel rows start.
                    srcfile.Seek(62, SeekOrigin.Begin);
                    imageByte = new byte[srcfile.Length - 62];
                    srcfile.Read(imageByte, 0, imageByte.Length);
                    srcfile.Close();

                    // Width / 8 rounds down, so a width that is not a multiple of 8 loses its last
                    // partial byte on each row.
                    nByteCount = Width / 8;
                    // Example: width 200 gives 25 bytes per row and 3 padding bytes, a 28-byte
                    // stride. Width 400 gives 50 bytes and 2 padding bytes, and width 128 gives 16
                    // bytes and none.
                    int nremainder = (4 - (nByteCount % 4)) % 4;  // in bmp all must be times of 4.
                    int sourc_idx = 0;
                    for (int j = 0; j < Height; j++)
                    {
                        for (int i = 0; i < nByteCount; i++)
                        {
                            blist.Add(imageByte[sourc_idx]);
                            sourc_idx++;
                        }
                        sourc_idx += nremainder;  //if has remainder, need add back.
                    }

                    // Height times the bytes per row: 96 rows of 25 bytes make 2400 bytes.
                    data = new byte[Height * nByteCount];
                    for (int j = 0; j < blist.Count; j++)
                        data[j] = blist[j];
                }
                catch (Exception) { }

                // Stays null when any step above throws, for example with a file too short to hold
                // Height rows.
                return data;

            }

            /// <summary>
            /// Convert Bytes to UShort
            /// </summary>
            /// <param name="Hbyte">Hi-Byte data</param>
            /// <param name="Lbyte">Lo-Byte data</param>
            /// <returns>ushort data</returns>
            public static ushort ConvertUshort(byte Hbyte, byte Lbyte)
            {
                // Hbyte 0x12 and Lbyte 0x34 give 0x1234. The shift and add cannot overflow, since
                // 0xFF00 plus 0xFF is 0xFFFF at most.
                ushort dout = 0;
                try
                {
                    dout = Hbyte;
                    dout = (ushort)(dout << 8);
                    dout += Lbyte;

                }
                catch { }
                return dout;
            }


            /// <summary>
            /// Maps each byte to the char with the same code, so 0x31 0x2E 0x30 0x35 gives "1.05".
            /// A null array yields an empty string.
            /// </summary>
            public static string ConvertBytesToString(byte[] bytes)
            {
                string sBytes = "";
                try
                {
                    for (int i = 0; i < bytes.Length; i++)
                        sBytes += Convert.ToChar(bytes[i]).ToString();
                }
                catch { }

                return sBytes;
            }

            /// <summary>
            /// string convert to ushort
            /// </summary>
            /// <param name="sourceString">string</param>
            /// <returns>ushort</returns>
            public static ushort ConvertStringToUshort(string sourceString)
            {
                // Parses hex without a prefix: "1A" gives 26 and "ffff" gives 65535. Input that is
                // invalid, empty or too large returns 0, the same result as "0".
                try
                {
                    return ushort.Parse(sourceString, System.Globalization.NumberStyles.HexNumber);
                }
                catch
                {
                    return 0;

                }
            }

            /// <summary>
            /// ushort convert to string
            /// </summary>
            /// <param name="sourceUshort">ushort</param>
            /// <returns>string</returns>
            public static string ConvertUshortToString(ushort sourceUshort)
            {
                try
                {
                    // 26 becomes "1A": upper case with no leading zeros, so ConvertStringToUshort
                    // turns it back into 26.
                    return string.Format("{0:X}", sourceUshort);
                }
                catch
                {
                    return "";

                }
            }

            /// <summary>
            /// Read Image form a file
            /// </summary>
            /// <param name="imageFile">image file name</param>
            /// <returns>success:Image; fail:null</returns>
            public static Image ReadImage(string imageFile)
            {
                Image image = null;

                try
                {
                    // The file is opened for Read, so read-only files load too. Image.FromStream
                    // needs its stream for the image's lifetime, so it is given a copy of the
                    // file in memory, which stays with the image once the file is closed.
                    using (FileStream fs = new FileStream(imageFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 8192))
                    {
                        MemoryStream ms = new MemoryStream();
                        fs.CopyTo(ms);
                        ms.Position = 0;
                        image = Image.FromStream(ms);
                    }
                }
                catch { }

                return image;
            }
            #endregion [ LaunchPad API ]

            #region [ Help function ]




            /// <summary>
            /// 0x1234 gives 0x12.
            /// </summary>
            private static byte High_UInt16(ushort Dt)
            {
                try
                {
                    return (byte)((Dt & 0xFF00) >> 8);
                }
                catch { return 0; }
            }

            /// <summary>
            /// 0x1234 gives 0x34.
            /// </summary>
            private static byte Low_UInt16(ushort Dt)
            {
                try
                {
                    return (byte)(Dt & 0x00FF);

                }
                catch { return 0; }
            }

            /// <summary>
            /// Copies a struct's marshaled layout into a byte array through unmanaged memory.
            /// ImageInfo_t gives 4 bytes, SlideshowInfo_t 4 and ASCIIInfo_t 20. Multi-byte fields
            /// come out in the machine's byte order, so on a little-endian machine an
            /// ImageTotalCount of 938 is written as AA 03.
            /// </summary>
            private static byte[] StructSerialize(object structObj)
            {
                int size = Marshal.SizeOf(structObj);
                byte[] arr = new byte[size];

                IntPtr ptr = Marshal.AllocHGlobal(size);
                Marshal.StructureToPtr(structObj, ptr, false);
                Marshal.Copy(ptr, arr, 0, size);
                Marshal.FreeHGlobal(ptr);

                return arr;
            }

            #endregion [ Help function ]

            #region [ Serial port process ]

            /// <summary>
            /// Serial port error handler
            /// </summary>
            /// <param name="errorMessage"></param>
            private void serialPort_ErrorReceived(object errorMessage)
            {
                // Only reports the error; the connection state is not changed.
                if (OnDebugMsg != null) OnDebugMsg("serialPort_ErrorReceived: " + errorMessage);
            }

            /// <summary>
            /// Serial port receive interrupt handler
            /// </summary>
            /// <param name="receiveData"></param>
            private void serialPort_DataReceived(object receiveData)
            {
                // Called from the port's DataReceived event. Bytes are queued one at a time, each
                // under the queue lock, and a single pulse after the whole batch wakes
                // ThreadReceiveSub.
                byte[] packet = (byte[])receiveData;

                try
                {
                    // An empty array queues nothing, but the receive thread is still pulsed.
                    if (packet.Length > 0)
                    {
                        try
                        {
                            for (int i = 0; i < packet.Length; i++)
                            {
                                lock (queReceived.SyncRoot)
                                {
                                    queReceived.Enqueue(packet[i]);
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            if (OnDebugMsg != null) OnDebugMsg("serialPort_DataReceived Error: " + ex.Message);
                        }
                    }

                    // The pulse wakes the thread if it waits. It looks at the queue under the same
                    // lock before it waits, so bytes that arrive while it is running are picked up
                    // by its inner while loop.
                    lock (queReceived.SyncRoot)
                    {
                        Monitor.Pulse(queReceived.SyncRoot);
                    }
                }
                catch { }

            }

            /// <summary>
            /// handle received packet
            /// </summary>
            private void ThreadReceiveSub()
            {

                // Frame parser. It looks for the 0xB3 header at the head of queReceived, waits
                // until the whole frame named by its length byte has arrived, checks the XOR, and
                // only then removes the bytes. A byte that starts no valid frame is dropped on its
                // own, so parsing picks up again at the next 0xB3. Each good frame becomes a
                // Packet_t that is handed to ThreadReceiveProcess on the thread pool.
                while (IsRunThreadProcess)
                {
                    while (queReceived.Count > 0)
                    {

                        Packet_t sp = new Packet_t();
                        try
                        {

                            // Lets DisposeThread's flag end the thread even while data keeps
                            // arriving.
                            if (IsRunThreadProcess == false) return;

                            if (queReceived.Peek() == null)
                                queReceived.Dequeue(); //throw away
                            // The cast unboxes the queued byte; any byte other than the header is
                            // dropped below, one byte per pass.
                            if ((byte)queReceived.Peek() == 0xB3)//Header exist
                            {
                                int timeout = 0;
                                #region [ Check packet length ]
                                // Up to 101 sleeps of 50 ms, about five seconds, are allowed; then
                                // the header byte is dropped and timeout ends above 100, so the
                                // frame check is skipped. A wait that succeeds only on its last
                                // one or two tries leaves timeout at 100 or 101, and the bytes
                                // then stay queued for the next pass.
                                while (queReceived.Count < 5) //at least 5 bytes packet
                                {
                                    if (timeout++ > 100)
                                    {
                                        queReceived.Dequeue();//throw away
                                        break;
                                    }
                                    else//wait for
                                        Thread.Sleep(50);
                                }
                                #endregion [ Check packet length ]

                                if (timeout < 100) //no receive data timeout
                                {
                                    byte Addr_DataLen = 0;
                                    // ToArray copies the queue, so the length byte can be read
                                    // without removing anything.
                                    object[] temp_packet = queReceived.ToArray();

                                    // The length counts the whole frame, header and checksum
                                    // included, so a frame without payload has length 6.
                                    Addr_DataLen = (byte)temp_packet[FRAME_LEN];

                                    #region [ Wait for More packet data ]
                                    timeout = 0;
                                    // Waits until the full frame is queued, with the same limit of
                                    // about five seconds; a timeout again drops only the header
                                    // byte.
                                    while (queReceived.Count < Addr_DataLen) //wait for data
                                    {
                                        if (timeout++ > 100)
                                        {
                                            queReceived.Dequeue();//throw away
                                            break;
                                        }
                                        else//wait for
                                            Thread.Sleep(50);
                                    }
                                    #endregion [ Wait for More packet data ]

                                    // The queue is copied again now that the frame should be
                                    // complete. Only the first Addr_DataLen bytes are checked;
                                    // bytes after them belong to later frames and stay queued.
                                    temp_packet = queReceived.ToArray();

                                    if (timeout < 100)
                                    {
                                        byte[] pktData = new byte[Addr_DataLen];
                                        for (int i = 0; i < pktData.Length; i++)
                                            pktData[i] = (byte)temp_packet[i];

                                        // On a checksum match the same bytes are dequeued for
                                        // real; this works because the DataReceived handler only
                                        // appends to the queue, so the bytes at its head are still
                                        // the ones that were checked.
                                        if (GetFrameDataChecksum(pktData))
                                        {
                                            string Frame_to_S = "";
                                            for (int i = 0; i < pktData.Length; i++)
                                            {
                                                pktData[i] = (byte)queReceived.Dequeue();
                                                Frame_to_S += pktData[i].ToString("x2").ToUpper() + " ";
                                            }
                                            PrintPacketString(pktData, Frame_to_S, false);

                                            lock (queReceived.SyncRoot)
                                            {
                                                // TrimToSize shrinks the queue's storage after a
                                                // frame is removed.
                                                queReceived.TrimToSize();
                                            }

                                            #region [ start Receivepacket process event ]

                                            sp = new Packet_t();
                                            sp.Header = pktData[FRAME_HEADER];
                                            sp.PacketLength = pktData[FRAME_LEN];

                                            // Byte 2 is the low half of the address and byte 3 the
                                            // high half, matching how SendPacket writes it: bytes
                                            // 01 00 give address 1.
                                            sp.Address = ConvertUshort(pktData[FRAME_ID_LO], pktData[FRAME_ID_HI]);
                                            sp.CommandType = pktData[FRAME_CMD];

                                            sp.CRC = pktData[pktData.Length - 1];
                                            // Data holds the payload: a frame of length 10 has 4
                                            // payload bytes, from offset 5 up to but not including
                                            // the checksum.
                                            sp.Data = new byte[sp.PacketLength - 6];

                                            Array.Copy(pktData, FRAME_PAYLOAD_INDEX, sp.Data, 0, sp.Data.Length);

                                            // The handler runs on the thread pool, so a slow
                                            // OnPacketResponse or a chained SendPacket call does
                                            // not stall frame parsing. The upload handshake runs
                                            // there too, whether or not a handler is attached.
                                            ThreadPool.UnsafeQueueUserWorkItem(new WaitCallback(ThreadReceiveProcess), sp);
                                            #endregion [ start Receivepacket process event ]
                                        }
                                        else
                                        {
                                            // A checksum mismatch drops only the header byte, so a
                                            // real frame that starts inside the bad one can still
                                            // be found.
                                            queReceived.Dequeue();//throw away 
                                        }

                                    }

                                }
                            }
                            else
                                queReceived.Dequeue();//throw away 

                            // A 10 ms pause after each byte or frame is handled.
                            Thread.Sleep(10);
                        }
                        catch (ThreadInterruptedException)
                        {
                            Thread.Sleep(10);
                        }
                        catch (Exception) { }
                    }//while

                    try
                    {
                        if (_IsConnected == true)
                            serialPort.DiscardInBuffer();

                        // The thread waits until serialPort_DataReceived pulses it, unless bytes
                        // came since the loop above, and the outer loop then drains the queue
                        // again.
                        lock (queReceived.SyncRoot)
                        {
                            if (queReceived.Count == 0) Monitor.Wait(queReceived.SyncRoot);
                        }
                    }
                    catch { }
                }
            }

            /// <summary>
            /// Thread Receive event Process
            /// </summary>
            /// <param name="o"></param>
            private void ThreadReceiveProcess(object o)
            {
                // Runs on the thread pool for each valid frame and continues the upload
                // handshakes. A Clear reply sends the stored chunks or the ASCII record as Load
                // frames, and a Load reply sends the matching Show command. Every other command
                // goes to OnPacketResponse. Exceptions, including those thrown by the handler, are
                // swallowed.
                Packet_t sp = (Packet_t)o;

                try
                {
                    switch (sp.CommandType)
                    {
                        // The Load chunks go to the address the kit replied from. All other
                        // commands of this class use address 0.
                        case 0x20: //Clear_Image
                            SendMatrixData(sp, 0x21); //Load_Image
                            break;
                        // Each Load_Image reply that arrives queues one ShowImage frame; the Load
                        // replies of the other handshakes below work the same way.
                        case 0x21: //Load_Image
                            SendPacket(0, 0x22, null, true); //ShowImage
                            break;

                        #region [ ASCII ]
                        case 0x30: //Clear_ASCII
                            // SendASCII builds AscOutput before it sends Clear_ASCII.
                            SendPacket(0, 0x31, AscOutput, true); //Load_ASCII
                            break;
                        case 0x31: //Load_ASCII
                            SendPacket(0, 0x32, null, true); //Show_ASCII
                            break;
                        #endregion [ ASCII ]

                        #region [ Custom ]
                        case 0x40: //Clear_Custom
                            SendMatrixData(sp, 0x41); //Load_Custom
                            break;
                        case 0x41: //Load_Custom
                            SendPacket(0, 0x42, null, true); //Show_Custom
                            break;
                        #endregion [ Custom ]

                        #region [ Slideshow ]
                        case 0x50: //Clear_Slide
                            SendMatrixData(sp, 0x51); //Load_Slide
                            break;
                        case 0x51: //Load_Slide
                            SendPacket(0, 0x52, null, true); //Show_Slide
                            break;
                        #endregion [ Slideshow ]

                        default:
                            if (OnPacketResponse != null) OnPacketResponse(sp);
                            break;
                    }

                }
                catch { }
            }


            /// <summary>
            /// Queues every chunk of SendMatrix, in order, as one frame with the given command.
            /// Only the last call pulses the send thread, so a waiting send thread wakes once the
            /// whole batch is queued. An empty SendMatrix sends nothing.
            /// </summary>
            private void SendMatrixData(Packet_t sp, byte cmd)
            {
                for (int i = 0; i < SendMatrix.Count; i++)
                {
                    if (i >= SendMatrix.Count - 1)
                        SendPacket(sp.Address, cmd, SendMatrix[i], true);
                    else
                        SendPacket(sp.Address, cmd, SendMatrix[i], false);
                }
            }


            /// <summary>
            /// Get Packet Data Checksum
            /// </summary>
            /// <param name="Data"></param>
            /// <returns></returns>
            private bool GetFrameDataChecksum(byte[] Data)
            {

                // Checks a whole frame: the XOR of all bytes but the last must equal the last
                // byte. For the sample B3 06 00 01 10 A4, B3^06 is B5, ^00 stays B5, ^01 gives B4
                // and ^10 gives A4, a match. An empty array throws on the index and returns false.
                byte Sum = 0;

                if (Data == null)
                {
                    return false;
                }

                try
                {
                    byte crc = Data[Data.Length - 1];

                    for (int i = 0; i < (Data.Length - 1); i++)
                    {
                        Sum ^= Data[i];//XOR
                    }

                    if (Sum != crc)
                        return false;

                    return true;
                }
                catch
                {
                    return false;
                }
            }


            /// <summary>
            /// Core : Send Data Packet to Connected device
            /// </summary>
            /// <param name="Address">Address</param>
            /// <param name="cmd">Command</param>
            /// <param name="payload">Send Data</param>
            /// <param name="Start">Trigger Sending while push thread to queSend </param>
            private void SendPacket(ushort Address, byte cmd, byte[] payload, bool Start)
            {
                // Builds one frame and queues it; nothing is written here. The frame is 6 bytes
                // plus the payload, and the length byte holds that total, so payloads of up to 249
                // bytes fit in it.
                byte Sum = 0x00;
                int DataLen = 0;
                if (payload != null)
                    DataLen = payload.Length + 6;
                else
                    DataLen = 6;

                try
                {
                    byte[] Data = new byte[DataLen];

                    Data[FRAME_HEADER] = 0xB3;
                    Data[FRAME_LEN] = (byte)DataLen;
                    // The low address byte goes first, at index 2, and the high byte at index 3;
                    // ThreadReceiveSub reads them back in the same order.
                    Data[FRAME_ID_HI] = Low_UInt16(Address);
                    Data[FRAME_ID_LO] = High_UInt16(Address);
                    Data[FRAME_CMD] = cmd;

                    if (payload != null)
                    {
                        for (int i = 0; i < payload.Length; i++)
                        {
                            Data[FRAME_PAYLOAD_INDEX + i] = payload[i];
                        }
                    }

                    // The checksum covers every byte before it, the header and length included.
                    for (int i = 0; i < (Data.Length - 1); i++)
                    {
                        Sum ^= Data[i];//XOR
                    }

                    Data[DataLen - 1] = Sum;

                    //Send Packet to im Queue
                    lock (queSend.SyncRoot)
                    {

                        queSend.Enqueue(Data);

                        //ThreadSend start  
                        // With Start false, the frame is only queued. A waiting send thread stays
                        // asleep until a later call passes true.
                        if (Start == true)
                            Monitor.Pulse(queSend.SyncRoot);
                    }
                }
                catch (Exception ex)
                {
                    if (OnDebugMsg != null) OnDebugMsg("SendData Error: " + ex.Message);
                }

            }

            #endregion [ Serial port process ]

            #region [ Packet process ]



            /// <summary>
            /// Writes queued frames one at a time while the link is marked connected, logs each
            /// frame after writing it, then sleeps for the send interval. When the queue is empty,
            /// it waits on queSend's lock until SendPacket pulses it.
            /// </summary>
            private void ThreadSendSub()
            {
                while (IsRunThreadProcess)
                {
                    while (queSend.Count > 0)
                    {
                        try
                        {
                            // While the link is not connected, frames stay in queSend and the
                            // inner loop keeps checking.
                            if (_IsConnected == true && IsRunThreadProcess)
                            {
                                // The frame leaves the queue before the write, so a failing write
                                // loses it; the break then returns to the outer loop.
                                byte[] send_byte = (byte[])queSend.Dequeue();
                                try
                                {
                                    if (serialPort.IsOpen == true)
                                        serialPort.Write(send_byte, 0, send_byte.Length);
                                }
                                catch { break; }

                                string send_log_str = "";
                                for (int i = 0; i < send_byte.Length; i++)
                                    send_log_str += send_byte[i].ToString("x2").ToUpper() + " ";

                                // The frame is logged even when the port was closed and nothing
                                // was written.
                                PrintPacketString(send_byte, send_log_str, true);

                                lock (queSend.SyncRoot)
                                {
                                    queSend.TrimToSize();
                                }

                                //Add delay to make firmware is smooth to write flash memory.
                                Thread.Sleep(_SendPacketInterval);

                            }

                        }
                        catch (ThreadInterruptedException)
                        {
                            Thread.Sleep(10);
                        }
                        catch (Exception ex)
                        {
                            if (OnDebugMsg != null) OnDebugMsg("ThreadSendSub Error: " + ex.Message);
                        }

                    }//while
                    try
                    {
                        // The send thread idles here until SendPacket pulses it, unless a frame
                        // was queued since the loop above.
                        lock (queSend.SyncRoot)
                        {
                            if (queSend.Count == 0) Monitor.Wait(queSend.SyncRoot);
                        }
                    }
                    catch { }
                }//while
            }


            /// <summary>
            /// Print Packets to log
            /// </summary>
            /// <param name="packet">packet</param>
            /// <param name="msg">msg</param>
            /// <param name="isOutput">SendPacket</param>
            private void PrintPacketString(byte[] packet, string msg, bool isOutput)
            {
                // Turns a frame into the log line for OnPacketMsg: a command name, an arrow for
                // the direction and the hex text, plus a plain-language note for a few received
                // replies. Unlisted commands keep an empty name. A received frame too short for
                // the bytes a note reads throws, and that error goes to OnDebugMsg instead of
                // OnPacketMsg.
                string printString = "";
                try
                {
                    switch (packet[FRAME_CMD])
                    {
                        case 0x10:
                            printString = "Kit_ID";
                            break;
                        case 0x11:
                            printString = "Temperture";
                            // Only received frames get this note. A sent 0x11 frame has no
                            // payload, so index 5 would be its checksum.
                            if (isOutput == false)
                                msg = msg + "|Temperature is " + packet[FRAME_PAYLOAD_INDEX].ToString() + " degrees Celsius.";

                            break;
                        case 0x12:
                            printString = "EPD_Board";

                            if (isOutput == false)
                            {
                                if (packet[FRAME_PAYLOAD_INDEX] == 0x00)
                                    msg += "| No Extension Board is connected.";
                                else
                                    msg += "| Extension Board is connected.";
                            }
                            break;
                        case 0x1F:
                            printString = "FW_Ver";

                            // Bytes 5 to 8 are shown as text through ConvertBytesToString.
                            if (isOutput == false)
                                msg += "|Firmware version is " + ConvertBytesToString(new byte[] { packet[5], packet[6], packet[7], packet[8] }) + ".";

                            break;
                        case 0x20:
                            printString = "Clear_Image";
                            break;
                        case 0x21:
                            printString = "Load_Image ";
                            break;
                        case 0x22:
                            printString = "ShowImage  ";
                            break;
                        case 0x30:
                            printString = "Clear_ASCII";
                            break;
                        case 0x31:
                            printString = "Load_ASCII ";
                            break;
                        case 0x32:
                            printString = "Show_ASCII ";
                            break;
                        case 0x40:
                            printString = "Clear_Custom";
                            break;
                        case 0x41:
                            printString = "Load_Custom ";
                            break;
                        case 0x42:
                            printString = "Show_Custom ";
                            break;
                        case 0x43:
                            printString = "Show_Custom_Index";
                            break;
                        case 0x50:
                            printString = "Clear_Slide";
                            break;
                        case 0x51:
                            printString = "Load_Slide ";
                            break;
                        case 0x52:
                            printString = "Show_Slide ";
                            break;

                        case 0x54:
                            printString = "Slide_Off";
                            break;
                        case 0x53:
                            printString = "Slide_On ";
                            break;
                        case 0x60:
                            printString = "Reload";
                            break;
                        case 0x61:
                            printString = "Clean_All_Flash";
                            if (isOutput == false)
                                msg += "|Cleared all flash memory.";
                            break;
                        case 0x62:
                            printString = "LED";
                            break;
                    }

                    if (OnPacketMsg != null)
                    {
                        // For a sent Kit_ID request the line is Kit_ID|-->|B3 06 00 00 10 A5 with
                        // a trailing space.
                        if (isOutput == true)
                            OnPacketMsg(printString + "|-->|" + msg);
                        else
                            OnPacketMsg(printString + "|<--|" + msg);
                    }

                }
                catch (Exception ex)
                {
                    if (OnDebugMsg != null) OnDebugMsg("PrintReceivePackets Error:" + ex.Message);
                }
            }

            #endregion [ Packet process ]




        }//END KitTool_api Class

    /// <summary>
    /// Transfer settings for one kit: payload_length sets the chunk size that ImageToMatrix uses,
    /// and Transmit_interval the pause in milliseconds after each frame. ToString returns the name,
    /// so the object appears as its name wherever it is turned into text.
    /// </summary>
    public class MCUDeviceItemObject
    {
        private string _name;
        private enumKitNo _KitNo;
        private int _payload_length;
        private int _Transmit_interval;

        /// <summary>
        /// With these defaults an image of 2400 bytes goes out as 150 Load frames of 22 bytes each,
        /// with about three seconds of 20 ms pauses.
        /// </summary>
        public MCUDeviceItemObject(string name)
        {
            _name = name;
            _KitNo = enumKitNo.Arduino_Leonardo;
            _payload_length = 16;
            _Transmit_interval = 20;
        }

        /// <summary>
        /// Nothing is checked here; a payload_length of zero makes ImageToMatrix return null, and
        /// then no image is sent.
        /// </summary>
        public MCUDeviceItemObject(string name, enumKitNo kitno, int payload_length, int Transmit_interval)
        {
            _name = name;
            _KitNo = kitno;
            _payload_length = payload_length;
            _Transmit_interval = Transmit_interval;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public enumKitNo KitNo
        {
            get { return _KitNo; }
            set { _KitNo = value; }
        }

        public int payload_length
        {
            get { return _payload_length; }
            set { _payload_length = value; }
        }


        public int Transmit_interval
        {
            get { return _Transmit_interval; }
            set { _Transmit_interval = value; }
        }

        public override string ToString()
        {
            return _name;
        }
    }

    /// <summary>
    /// Holds a panel's name, its pixel size and the enumPanelSize sent to the kit. Width and Height
    /// are stored as given and are not compared with the sizes ConvertImageTo1bit picks from
    /// PanelSize.
    /// </summary>
    public class EPDItemObject
    {
        private string _name;
        private int _Width;
        private int _Height;
        private enumPanelSize _PanelSize;

        /// <summary>
        /// The defaults, 200 by 96 and EPD20, match the size ConvertImageTo1bit uses for EPD20.
        /// </summary>
        public EPDItemObject(string name)
        {
            _name = name;
            _Width = 200;
            _Height = 96;
            _PanelSize = enumPanelSize.EPD20;
        }

        public EPDItemObject(string name, int width, int height, enumPanelSize size)
        {
            _name = name;
            _Width = width;
            _Height = height;
            _PanelSize = size;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        public enumPanelSize PanelSize
        {
            get { return _PanelSize; }
            set { _PanelSize = value; }
        }

        public override string ToString()
        {
            return _name;
        }
    }

    #region [ Kit types ]

    /// <summary>
    /// Kit number a board reports in its Kit_ID reply.
    /// </summary>
    public enum enumKitNo : ushort
    {
        TI_LaunchPad = 1,
        Freescale_TWR_EPD = 2,
        Arduino_Leonardo = 3,
        EnergyMicro_GiantGecko = 4,
        Atmel_Xplained_PRO = 5
    }

    /// <summary>
    /// Panel size, sent to the kit as PanelType.
    /// </summary>
    public enum enumPanelSize : byte
    {
        EPD144 = 0,
        EPD20 = 1,
        EPD27 = 2,
        EPD441 = 3
    }

    public struct KitInfo_t
    {
        public string COM_name;
        public enumKitNo KitNo;

        public KitInfo_t(string COM_name, enumKitNo KitNo)
        {
            this.COM_name = COM_name;
            this.KitNo = KitNo;
        }
    }

    /// <summary>
    /// Parsed form of one received frame, filled by ThreadReceiveSub. Address is already combined
    /// from its two bytes, and Data holds only the payload, PacketLength minus 6 bytes.
    /// </summary>
    public struct Packet_t
    {
        public byte Header;
        public byte PacketLength;
        public ushort Address;
        public byte CommandType;
        public byte[] Data;
        public byte CRC;
    }

    //The payloads below are serialized by StructSerialize, field by field as the kit reads them.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ImageInfo_t
    {
        /// <summary>
        /// With Pack = 1 the fields follow without gaps: PanelType at offset 0, ImageTotalCount at
        /// offsets 1 and 2, and ImageIndex at 3.
        /// </summary>
        public byte PanelType;
        public short ImageTotalCount;
        public byte ImageIndex;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SlideshowInfo_t
    {
        /// <summary>
        /// Four single bytes that SlideshowSwitch fills with the time, the panel type and the first
        /// and last image index.
        /// </summary>
        public byte Time;
        public byte PanelType;
        public byte ImageSOF;
        public byte ImageEOF;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ASCIIInfo_t
    {
        /// <summary>
        /// The text is a fixed 16-byte field, followed by x at offsets 16 and 17 and y at 18 and
        /// 19.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] ascBytes;
        public short x;
        public short y;
    }

    #endregion [ Kit types ]

}
