/*
 * Tests KitTool_api's framing with a kit that sends nothing back. Replies are pushed in by calling
 * the private serialPort_DataReceived through reflection. Outgoing frames are read back by parsing
 * the "name|-->|hex" lines that OnPacketMsg raises. Each test gets its own port and api from the
 * constructor, and Dispose releases the api before the KitStandin process. Every frame sent must
 * carry its length in byte 1 and the XOR of the other bytes in its last byte.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;

namespace EPD_Kit_Tool.Tests
{
    /// <summary>
    /// KitTool_api on the port of a kit stand-in that answers nothing: the kit's bytes are handed
    /// in where SerialPort_Kernel hands them on.
    /// </summary>
    public class ApiTests : IDisposable
    {
        private readonly KitStandin silent = new KitStandin("/dev/ttyUSB93", "--silent");
        private readonly KitTool_api api;
        /// <summary>
        /// Filled under its lock from OnPacketMsg, and read under it by Sent.
        /// </summary>
        private readonly List<string> messages = new List<string>();
        private readonly List<Packet_t> responses = new List<Packet_t>();

        public ApiTests()
        {
            api = new KitTool_api(silent.Port);
            api.OnPacketMsg += m => { lock (messages) messages.Add((string)m); };
            // Fails the test if the port is not open within 10 s.
            Assert.True(WaitUntil(() => api.IsConnected));
        }

        public void Dispose()
        {
            api.Dispose();
            silent.Dispose();
        }

        /// <summary>
        /// Checks the condition first, then every 20 ms, and returns false only once more than ms
        /// have passed with it still false.
        /// </summary>
        private static bool WaitUntil(Func<bool> condition, int ms = 10000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > ms) return false;
                Thread.Sleep(20);
            }
            return true;
        }

        private void Feed(params byte[] bytes)
        {
            // Runs the private handler synchronously on the test thread, with the bytes as its one
            // argument.
            typeof(KitTool_api).GetMethod("serialPort_DataReceived", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(api, new object[] { bytes });
        }

        /// <summary>The frame's bytes in a log line such as "LED|-->|B3 06 00 00 62 D7 ".</summary>
        private static byte[] Frame(string message)
        {
            // Field 2 holds the hex. Trim drops the trailing space, which would otherwise split
            // into an empty string that Convert.ToByte rejects: "LED|-->|B3 06 00 00 62 D7 " gives
            // six bytes.
            return message.Split('|')[2].Trim().Split(' ').Select(h => Convert.ToByte(h, 16)).ToArray();
        }

        /// <summary>The frames sent so far whose log line starts with the name.</summary>
        private byte[][] Sent(string name)
        {
            lock (messages)
                return messages.Where(m => m.StartsWith(name + "|-->|")).Select(Frame).ToArray();
        }

        private static byte Xor(IEnumerable<byte> bytes)
        {
            // XOR of all bytes from 0: B3^07^00^00^11^19 gives BC, the checksum fed below.
            return bytes.Aggregate((byte)0, (a, b) => (byte)(a ^ b));
        }

        [Fact]
        public void RepliesAreTakenWhenSplitAndBadChecksumsDropped()
        {
            api.OnPacketResponse += p => { lock (responses) responses.Add((Packet_t)p); };
            // Byte 1 says the frame is 7 bytes long. The first 3 bytes come alone and the other 4
            // after a pause, and only then is one reply expected.
            Feed(0xB3, 0x07, 0x00);
            Thread.Sleep(200);
            Feed(0x00, 0x11, 0x19, 0xBC);
            Assert.True(WaitUntil(() => responses.Count == 1));
            Assert.Contains("Temperture|<--|B3 07 00 00 11 19 BC |Temperature is 25 degrees Celsius.", messages);

            // Two frames back to back. The first ends in 00 instead of BC and is dropped; the
            // second checks (B3^07^12^01 = A7) and is taken.
            Feed(0xB3, 0x07, 0x00, 0x00, 0x11, 0x19, 0x00, 0xB3, 0x07, 0x00, 0x00, 0x12, 0x01, 0xA7);
            Assert.True(WaitUntil(() => responses.Count == 2));
            // The pause shows that the dropped frame does not turn up late.
            Thread.Sleep(300);
            Assert.Equal(2, responses.Count);
            Assert.Equal(new byte[] { 0x11, 0x12 }, responses.Select(r => r.CommandType));
            // In a 7-byte reply, Data is the one byte between the command type and the checksum.
            Assert.Equal(new byte[] { 0x01 }, responses[1].Data);

            api.DisconnectCOMport();
            Assert.False(api.IsConnected);
        }

        /// <summary>With no OnPacketResponse handler, as the kit's replies drive the upload.</summary>
        [Fact]
        public void ImageChunksFramesAndSlideshowSwitch()
        {
            // 1.44" panel: 16 x 96 = 1536 bytes, in 96 chunks of 16, or 30 of 50 and the rest, 36.
            string bmp = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "epd_chunks.bmp");
            // 128 x 96 at one bit per pixel: 16 bytes a row, 1536 in all.
            KitTool_api.ConvertImageTo1bit(ImageTests.Picture(600, 400), bmp, enumPanelSize.EPD144);
            foreach (int payload in new[] { 16, 50 })
            {
                // Messages pile up over both passes, so chunks are counted from here.
                int before = Sent("Load_Image ").Length;
                api.SendImage(bmp, enumPanelSize.EPD144, new MCUDeviceItemObject("kit", enumKitNo.TI_LaunchPad, payload, 0));
                // Ceiling division: a payload of 16 gives 96 chunks, and 50 gives 31.
                int count = (1536 + payload - 1) / payload;
                Assert.True(WaitUntil(() => Sent("Clear_Image").Length == (payload == 16 ? 1 : 2)));
                // Clear_Image is 10 bytes (0x0A) with command 0x20, and byte 6 holds the chunk
                // count: 0x60 or 0x1F.
                Assert.Equal(new byte[] { 0xB3, 0x0A, 0x00, 0x00, 0x20, 0x00, (byte)count, 0x00, 0x00 }, Sent("Clear_Image").Last().Take(9));

                // The kit's Clear reply, from address 0x1234, starts the chunks to that address.
                Feed(0xB3, 0x06, 0x34, 0x12, 0x20, Xor(new byte[] { 0xB3, 0x06, 0x34, 0x12, 0x20 }));
                Assert.True(WaitUntil(() => Sent("Load_Image ").Length == before + count));
                byte[][] chunks = Sent("Load_Image ").Skip(before).ToArray();
                // Every chunk is command 0x21 to the address the reply gave, low byte first in
                // bytes 2 and 3.
                Assert.All(chunks, c => Assert.Equal(new byte[] { 0xB3, 0x34, 0x12, 0x21 }, new[] { c[0], c[2], c[3], c[4] }));
                // Byte 1 is the payload plus 6 bytes of framing. The last chunk is 22 when 16
                // divides 1536, or 1536 - 30 x 50 = 36, plus 6, giving 42.
                Assert.All(chunks.Take(count - 1), c => Assert.Equal(payload + 6, c[1]));
                Assert.Equal(payload == 16 ? 22 : 42, chunks.Last()[1]);
            }

            api.SlideshowSwitch(enumPanelSize.EPD27, 3, 0, 3);
            api.SlideshowSwitch(enumPanelSize.EPD27, 4, 1, 2);
            // Only Slide_On is waited for. Single then shows that the first call sent one
            // Slide_Off frame (0x54) and the second one Slide_On frame (0x53).
            Assert.True(WaitUntil(() => Sent("Slide_On ").Length == 1));
            Assert.Equal(new byte[] { 0xB3, 0x0A, 0x00, 0x00, 0x54, 0x03, 0x02, 0x00, 0x03 }, Sent("Slide_Off").Single().Take(9));
            Assert.Equal(new byte[] { 0xB3, 0x0A, 0x00, 0x00, 0x53, 0x04, 0x02, 0x01, 0x02 }, Sent("Slide_On ").Single().Take(9));

            // Every outgoing frame of the test, whether a clear, a chunk or a slideshow switch,
            // must match its length byte and its XOR checksum.
            lock (messages)
                foreach (byte[] frame in messages.Where(m => m.Contains("|-->|")).Select(Frame))
                {
                    Assert.Equal(frame.Length, frame[1]);
                    Assert.Equal(Xor(frame.Take(frame.Length - 1)), frame.Last());
                }
        }
    }
}
