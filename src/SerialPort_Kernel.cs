/*
 * Wraps a Windows serial port directly through kernel32 handle calls, with a background thread
 * that turns incoming bytes into events. Open builds the handle, writes the timeouts and line
 * settings from the public fields, flushes both queues and then starts the reader thread. That
 * thread loops on Read, which blocks for at most the read timeout, and raises DataReceived with
 * each non-empty chunk. Close clears the loop flag, gives the thread time to leave, then closes
 * the handle. Nearly every failure is caught and sent as a message string to ErrorReceived; with
 * no handler attached it is dropped silently.
 */
namespace EPD_Kit_Tool
{
    using System;
    using System.Collections.Generic;
    using System.Management;
    using System.Runtime.InteropServices;
    using System.Threading;

    public class SerialPort_Kernel
    {
        private const int OPEN_EXISTING = 3;
        private const int INVALID_HANDLE_VALUE = -1;
        private const int MAXDWORD = 0xfffffff;
        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        /// <summary>
        /// Bit flags for PurgeComm; the discard methods OR them together, so aborting and clearing
        /// output passes 1 | 4 = 5.
        /// </summary>
        private const uint PURGE_TXABORT = 1;
        private const uint PURGE_RXABORT = 2;
        private const uint PURGE_TXCLEAR = 4;
        private const uint PURGE_RXCLEAR = 8;
        /// <summary>
        /// Like the other line settings below, this is copied into the port only inside Open, so a
        /// change made while the port is open takes effect after Reset or a new Open.
        /// </summary>
        public byte DataBits = 8;
        /// <summary>
        /// In bits per second.
        /// </summary>
        public int BaudRate = 9600;
        public bool DiscardNull;
        public bool DtrEnable;
        public bool RtsEnable;
        /// <summary>
        /// Used both as the size of the buffer Read allocates and as the byte count asked of each
        /// ReadFile call.
        /// </summary>
        public int ReadBufferSize = 4096;
        /// <summary>
        /// Becomes the total read timeout constant in Open, so each Read, and each pass of the
        /// reader loop, waits at most about this many milliseconds.
        /// </summary>
        public int ReadTimeout = 10;
        /// <summary>
        /// Passed to the Windows DCB unchanged, so the default 0 here and in StopBits means no
        /// parity and one stop bit in that encoding.
        /// </summary>
        public byte Parity;
        public string PortName = "COM1";
        public byte StopBits;
        public int WriteBufferSize = 2048;
        /// <summary>
        /// In milliseconds.
        /// </summary>
        public int WriteTimeout = 2000;
        /// <summary>
        /// Holds -1 whenever no port is open; every I/O method checks this before touching the
        /// handle.
        /// </summary>
        private int hComm = INVALID_HANDLE_VALUE;
        /// <summary>
        /// Set only after a successful Open and cleared only when Close releases a valid handle;
        /// Reset returns it.
        /// </summary>
        public bool IsOpen;
        private Thread threadRead;
        /// <summary>
        /// Loop condition of the reader thread; Close sets it false to ask the loop to stop after
        /// its current read.
        /// </summary>
        private bool IsRead;
        /// <summary>
        /// Backing fields for the two events, read directly when raising them.
        /// </summary>
        private SerialDataReceivedEventHandler mDataReceivedEvent;
        private SerialPortErrorEventHandler mSerialPortErrorEvent;

        [DllImport("kernel32.dll")]
        private static extern int CloseHandle(int hObject);
        [DllImport("kernel32.dll")]
        private static extern int CreateFile(string lpFileName, uint dwDesiredAccess, int dwShareMode, int lpSecurityAttributes, int dwCreationDisposition, int dwFlagsAndAttributes, int hTemplateFile);
        [DllImport("kernel32.dll")]
        private static extern int GetCommState(int hFile, ref DCB lpDCB);
        [DllImport("kernel32.dll")]
        private static extern int GetCommTimeouts(int hFile, ref COMMTIMEOUTS lpCommTimeouts);
        [DllImport("kernel32.dll")]
        private static extern int GetFileSize(int hFile, int lpFileSizeHigh);
        [DllImport("kernel32.dll")]
        private static extern int PurgeComm(int hFile, uint dwFlags);
        [DllImport("kernel32.dll")]
        private static extern int ReadFile(int hFile, byte[] lpBuffer, int nNumberOfBytesToRead, ref int lpNumberOfBytesRead, ref OVERLAPPED lpOverlapped);
        [DllImport("kernel32.dll")]
        private static extern int SetCommState(int hFile, ref DCB lpDCB);
        [DllImport("kernel32.dll")]
        private static extern int SetCommTimeouts(int hFile, ref COMMTIMEOUTS lpCommTimeouts);
        [DllImport("kernel32.dll")]
        private static extern int WriteFile(int hFile, byte[] lpBuffer, int nNumberOfBytesToWrite, ref int lpNumberOfBytesWritten, ref OVERLAPPED lpOverlapped);

        public event SerialDataReceivedEventHandler DataReceived
        {
            add
            {
                while (true)
                {
                    // Lock-free subscribe: the new list is built from a snapshot and stored only
                    // if no other thread replaced the field meanwhile; otherwise the loop rebuilds
                    // from the fresh value.
                    SerialDataReceivedEventHandler current = this.mDataReceivedEvent;
                    SerialDataReceivedEventHandler combined = (SerialDataReceivedEventHandler) Delegate.Combine(current, value);
                    if (object.ReferenceEquals(Interlocked.CompareExchange<SerialDataReceivedEventHandler>(ref this.mDataReceivedEvent, combined, current), current))
                    {
                        return;
                    }
                }
            }
            remove
            {
                while (true)
                {
                    SerialDataReceivedEventHandler current = this.mDataReceivedEvent;
                    // Delegate.Remove leaves the list as it was when the handler was never
                    // subscribed, so removing twice is harmless.
                    SerialDataReceivedEventHandler remaining = (SerialDataReceivedEventHandler) Delegate.Remove(current, value);
                    if (object.ReferenceEquals(Interlocked.CompareExchange<SerialDataReceivedEventHandler>(ref this.mDataReceivedEvent, remaining, current), current))
                    {
                        return;
                    }
                }
            }
        }

        public event SerialPortErrorEventHandler ErrorReceived
        {
            add
            {
                while (true)
                {
                    // Same compare-and-swap retry as DataReceived, applied to the error handlers.
                    SerialPortErrorEventHandler current = this.mSerialPortErrorEvent;
                    SerialPortErrorEventHandler combined = (SerialPortErrorEventHandler) Delegate.Combine(current, value);
                    if (object.ReferenceEquals(Interlocked.CompareExchange<SerialPortErrorEventHandler>(ref this.mSerialPortErrorEvent, combined, current), current))
                    {
                        return;
                    }
                }
            }
            remove
            {
                while (true)
                {
                    SerialPortErrorEventHandler current = this.mSerialPortErrorEvent;
                    SerialPortErrorEventHandler remaining = (SerialPortErrorEventHandler) Delegate.Remove(current, value);
                    if (object.ReferenceEquals(Interlocked.CompareExchange<SerialPortErrorEventHandler>(ref this.mSerialPortErrorEvent, remaining, current), current))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Stops the reader thread before closing the handle, so the loop does not keep calling
        /// ReadFile on a released handle.
        /// </summary>
        public void Close()
        {
            try
            {
                if (this.threadRead != null)
                {
                    this.IsRead = false;
                    // Each ReadFile returns within the read timeout (10 ms by default), so 200 ms
                    // normally lets the loop see IsRead and exit; Abort is only the fallback.
                    Thread.Sleep(200);
                    if (this.threadRead.IsAlive)
                    {
                        this.threadRead.Abort();
                    }
                }
                // IsOpen is cleared only in this branch, so calling Close with no open handle
                // leaves it unchanged.
                if (this.hComm != INVALID_HANDLE_VALUE)
                {
                    CloseHandle(this.hComm);
                    this.hComm = INVALID_HANDLE_VALUE;
                    this.IsOpen = false;
                }
            }
            catch (Exception exception)
            {
                if (this.mSerialPortErrorEvent != null)
                {
                    this.mSerialPortErrorEvent(exception.Message);
                }
            }
        }

        /// <summary>
        /// Flushes both queues, then one Read collects whatever arrives within the read timeout and
        /// throws it away.
        /// </summary>
        public void DiscardBuffer()
        {
            this.DiscardInBuffer();
            this.DiscardOutBuffer();
            this.Read();
        }

        public void DiscardInBuffer()
        {
            try
            {
                if (this.hComm != INVALID_HANDLE_VALUE)
                {
                    // Only the input queue is emptied; a read in progress is not aborted.
                    PurgeComm(this.hComm, PURGE_RXCLEAR);
                }
            }
            catch (Exception exception)
            {
                if (this.mSerialPortErrorEvent != null)
                {
                    this.mSerialPortErrorEvent(exception.Message);
                }
            }
        }

        public void DiscardOutBuffer()
        {
            try
            {
                if (this.hComm != INVALID_HANDLE_VALUE)
                {
                    // Pending writes are aborted and the output queue is emptied.
                    PurgeComm(this.hComm, PURGE_TXABORT | PURGE_TXCLEAR);
                }
            }
            catch (Exception exception)
            {
                if (this.mSerialPortErrorEvent != null)
                {
                    this.mSerialPortErrorEvent(exception.Message);
                }
            }
        }

        public void Dispose()
        {
            this.Close();
        }

        /// <summary>
        /// Lists every port name known to the system, without any filtering by device.
        /// </summary>
        public static string[] GetPortNames()
        {
            return System.IO.Ports.SerialPort.GetPortNames();
        }

        /// <summary>
        /// Returns the port names whose Plug and Play device ID carries the given vendor and
        /// product IDs; it is empty when none match, and any WMI failure is rethrown as an
        /// ApplicationException holding only the message.
        /// </summary>
        public static string[] GetPortNames(string VID, string PID)
        {
            string[] portNames = null;
            List<string> list = new List<string>();
            try
            {
                string deviceId = "";
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\CIMV2", "select * from Win32_SerialPort");
                foreach (ManagementObject port in searcher.Get())
                {
                    deviceId = port["PNPDeviceID"].ToString();
                    // Shorter IDs cannot hold both four-character fields at the fixed offsets used
                    // below, so they are skipped.
                    if (deviceId.Length < 24)
                    {
                        continue;
                    }
                    // For an ID such as USB\VID_1A86&PID_7523\5&..., offset 8 gives 1A86 and
                    // offset 17 gives 7523; the comparison is case-sensitive, so VID and PID must
                    // match the case found in the ID.
                    string vendorId = deviceId.Substring(8, 4);
                    string productId = deviceId.Substring(17, 4);
                    if ((vendorId == VID) && (productId == PID))
                    {
                        list.Add(port["DeviceID"].ToString().Trim());
                    }
                }
                portNames = new string[list.Count];
                for (int i = 0; i < list.Count; i++)
                {
                    portNames[i] = list[i];
                }
            }
            catch (Exception exception)
            {
                throw new ApplicationException(exception.Message);
            }
            return portNames;
        }

        private void InitThread()
        {
            try
            {
                this.IsRead = true;
                // A background thread does not keep the process alive once the foreground threads
                // have ended.
                this.threadRead = new Thread(new ThreadStart(this.threadReadSub));
                this.threadRead.IsBackground = true;
                this.threadRead.Priority = ThreadPriority.Lowest;
                this.threadRead.Start();
            }
            catch (Exception exception)
            {
                if (this.mSerialPortErrorEvent != null)
                {
                    this.mSerialPortErrorEvent(exception.Message);
                }
            }
        }

        /// <summary>
        /// On success the port is configured, flushed and being read by the reader thread; on
        /// failure only ErrorReceived reports it and IsOpen stays unchanged.
        /// </summary>
        public void Open()
        {
            DCB dcb = new DCB();
            COMMTIMEOUTS commtimeouts = new COMMTIMEOUTS();
            try
            {
                // The "\\.\" prefix lets names such as COM10 and above be opened.
                this.hComm = CreateFile("\\\\.\\" + this.PortName, GENERIC_READ | GENERIC_WRITE, 0, 0, OPEN_EXISTING, 0, 0);
                // Share mode 0 asks for exclusive access, so a port already held by another
                // program ends up here.
                if (this.hComm == INVALID_HANDLE_VALUE)
                {
                    if (this.mSerialPortErrorEvent != null)
                    {
                        this.mSerialPortErrorEvent("Comm Port Can Not Be Opened");
                    }
                }
                else
                {
                    // With both multipliers set to zero, each read or write is bounded by its
                    // constant alone, whatever the byte count; with the defaults a 4096-byte read
                    // returns within about 10 ms holding whatever arrived.
                    GetCommTimeouts(this.hComm, ref commtimeouts);
                    commtimeouts.ReadTotalTimeoutConstant = this.ReadTimeout;
                    commtimeouts.ReadTotalTimeoutMultiplier = 0;
                    commtimeouts.WriteTotalTimeoutMultiplier = 0;
                    commtimeouts.WriteTotalTimeoutConstant = this.WriteTimeout;
                    SetCommTimeouts(this.hComm, ref commtimeouts);
                    // GetCommState needs DCBlength filled in first; reading the current state
                    // means fields not set below keep the driver's values.
                    dcb.DCBlength = Marshal.SizeOf(dcb);
                    GetCommState(this.hComm, ref dcb);
                    dcb.BaudRate = this.BaudRate;
                    dcb.Parity = this.Parity;
                    dcb.ByteSize = this.DataBits;
                    dcb.StopBits = this.StopBits;
                    // Each line clears a field of the packed flags and writes the bool into it;
                    // with DtrEnable true, 0x30 becomes 0x10 (DTR enabled), and with false it
                    // becomes 0 (DTR disabled). RTS and fNull follow the same pattern at bits 12
                    // and 11.
                    dcb.Flags = (dcb.Flags & ~0x30u) | ((uint)Convert.ToInt16(this.DtrEnable) << 4);
                    dcb.Flags = (dcb.Flags & ~0x3000u) | ((uint)Convert.ToInt16(this.RtsEnable) << 12);
                    dcb.Flags = (dcb.Flags & ~0x800u) | ((uint)Convert.ToInt16(this.DiscardNull) << 11);
                    SetCommState(this.hComm, ref dcb);
                    // Runs before the reader thread exists, so stale input is dropped without any
                    // thread contending for it.
                    this.DiscardBuffer();
                    this.IsOpen = true;
                    this.InitThread();
                }
            }
            catch (Exception exception)
            {
                if (this.mSerialPortErrorEvent != null)
                {
                    this.mSerialPortErrorEvent(exception.Message);
                }
            }
        }

        /// <summary>
        /// Returns null when the port is not open, the read failed or the call threw, and an empty
        /// array when the timeout passed with nothing received. At most ReadBufferSize bytes are
        /// returned per call.
        /// </summary>
        public byte[] Read()
        {
            byte[] buffer = new byte[this.ReadBufferSize];
            byte[] receiveData = null;
            try
            {
                if (this.hComm != INVALID_HANDLE_VALUE)
                {
                    // A new zeroed OVERLAPPED with no event is passed on every call.
                    OVERLAPPED lpOverlapped = new OVERLAPPED();
                    int lpNumberOfBytesRead = 0;
                    // ReadFile returns nonzero even when the timeout expires with nothing read, so
                    // that case yields an empty array instead of an exception.
                    if (ReadFile(this.hComm, buffer, this.ReadBufferSize, ref lpNumberOfBytesRead, ref lpOverlapped) == 0)
                    {
                        throw new System.IO.IOException("Comm Port Read Failed");
                    }
                    // Only the bytes actually received are copied out, so the caller never sees
                    // the unused tail of the buffer.
                    receiveData = new byte[lpNumberOfBytesRead];
                    Array.Copy(buffer, receiveData, lpNumberOfBytesRead);
                }
                else if (this.mSerialPortErrorEvent != null)
                {
                    this.mSerialPortErrorEvent("Comm Port Not Open");
                }
            }
            catch (Exception exception)
            {
                if (this.mSerialPortErrorEvent != null)
                {
                    this.mSerialPortErrorEvent(exception.Message);
                }
            }
            return receiveData;
        }

        /// <summary>
        /// Closes, waits 20 x 100 ms = 2 s, then reopens with the current settings. Returns IsOpen,
        /// which is false if the reopen failed. Does nothing when no handle is open.
        /// </summary>
        public bool Reset()
        {
            try
            {
                if (this.hComm != INVALID_HANDLE_VALUE)
                {
                    this.Close();
                    for (int i = 0; i < 20; i++)
                    {
                        Thread.Sleep(100);
                    }
                    // Open reads the public settings again, so values changed before Reset are
                    // applied here.
                    this.Open();
                }
            }
            catch (Exception exception)
            {
                if (this.mSerialPortErrorEvent != null)
                {
                    this.mSerialPortErrorEvent(exception.Message);
                }
            }
            return this.IsOpen;
        }

        /// <summary>
        /// Runs on a background thread, so DataReceived and ErrorReceived handlers are called off
        /// the UI thread; Windows Forms handlers must marshal to the UI themselves. Empty reads are
        /// filtered out here.
        /// </summary>
        private void threadReadSub()
        {
            // Read returns after at most the read timeout, so IsRead is checked again at least
            // that often.
            while (this.IsRead)
            {
                try
                {
                    byte[] receiveData = this.Read();
                    // A failed read has been reported; the port is gone, so the loop ends.
                    if (receiveData == null)
                    {
                        break;
                    }
                    // The array is handed over as object; handlers cast it back to byte[].
                    if (receiveData.Length > 0 && this.mDataReceivedEvent != null)
                    {
                        this.mDataReceivedEvent(receiveData);
                    }
                }
                catch (Exception exception)
                {
                    if (this.mSerialPortErrorEvent != null)
                    {
                        this.mSerialPortErrorEvent(exception.Message);
                    }
                }
            }
        }
        
        /// <summary>
        /// Copies up to count bytes from buffer starting at offset into a new array, then sends it
        /// through the single-array overload and returns that overload's result.
        /// </summary>
        public int Write(byte[] buffer, int offset, int count)
        {
            int num = 0;
            byte[] writeBytes = new byte[count];
            try
            {
                // The loop stops at count bytes or at the end of buffer, whichever comes first.
                for (int i = offset; i < buffer.Length; i++)
                {
                    if (num >= count)
                    {
                        break;
                    }
                    writeBytes[num++] = buffer[i];
                }
            }
            catch (Exception exception)
            {
                if (this.mSerialPortErrorEvent != null)
                {
                    this.mSerialPortErrorEvent(exception.Message);
                }
            }
            return this.Write(writeBytes);
        }

        /// <summary>
        /// Returns the number of bytes the driver reports written; that is 0 when the port is
        /// closed or the call threw, and it can be fewer than requested if the write timeout
        /// expires.
        /// </summary>
        public int Write(byte[] WriteBytes)
        {
            int lpNumberOfBytesWritten = 0;
            try
            {
                if (this.hComm != INVALID_HANDLE_VALUE)
                {
                    OVERLAPPED lpOverlapped = new OVERLAPPED();
                    // The handle was opened without overlapped flags, so this call blocks until
                    // the data is sent or WriteTimeout milliseconds pass.
                    WriteFile(this.hComm, WriteBytes, WriteBytes.Length, ref lpNumberOfBytesWritten, ref lpOverlapped);
                }
                else if (this.mSerialPortErrorEvent != null)
                {
                    this.mSerialPortErrorEvent("Comm Port Not Open");
                }
            }
            catch (Exception exception)
            {
                if (this.mSerialPortErrorEvent != null)
                {
                    this.mSerialPortErrorEvent(exception.Message);
                }
            }
            return lpNumberOfBytesWritten;
        }

        /// <summary>
        /// DataReceived handlers receive a byte[] passed as object.
        /// </summary>
        public delegate void SerialDataReceivedEventHandler(object receiveData);

        /// <summary>
        /// ErrorReceived handlers receive an exception message or a fixed text such as "Comm Port
        /// Not Open", passed as object.
        /// </summary>
        public delegate void SerialPortErrorEventHandler(object errorMessage);


        /// <summary>
        /// Passed by reference to the timeout calls, so its field order must follow the Win32
        /// COMMTIMEOUTS layout.
        /// </summary>
        private struct COMMTIMEOUTS
        {
            public int ReadIntervalTimeout;
            public int ReadTotalTimeoutMultiplier;
            public int ReadTotalTimeoutConstant;
            public int WriteTotalTimeoutMultiplier;
            public int WriteTotalTimeoutConstant;
        }

        /// <summary>
        /// Marshaled in place of the Win32 DCB; Marshal.SizeOf of this struct is what Open stores
        /// in DCBlength.
        /// </summary>
        private struct DCB
        {
            public int DCBlength;
            public int BaudRate;
            /// <summary>
            /// The bit-field of the Windows DCB in one DWORD: fBinary is bit 0, fDtrControl bits
            /// 4-5, fNull bit 11 and fRtsControl bits 12-13.
            /// </summary>
            public uint Flags;
            public ushort wReserved;
            public ushort XonLim;
            public ushort XoffLim;
            public byte ByteSize;
            public byte Parity;
            public byte StopBits;
            public char XonChar;
            public char XoffChar;
            public char ErrorChar;
            public char EofChar;
            public char EvtChar;
            public ushort wReserved1;
        }

        /// <summary>
        /// Only ever passed zeroed; no event handle or offset is set.
        /// </summary>
        private struct OVERLAPPED
        {
            public int Internal;
            public int InternalHigh;
            public int Offset;
            public int OffsetHigh;
            public int hEvent;
        }
    }
}
