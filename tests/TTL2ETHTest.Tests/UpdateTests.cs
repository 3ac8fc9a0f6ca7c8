/*
 * Tests firmware updates driven by UpdateFirmware over a loopback TCP link or a serial cable pair,
 * plus the header check, CRC-32, frame layout and answer parsing they rely on. Run is the shared
 * driver: it records progress values, starts the update and waits up to 30 seconds for a final
 * dialog message. RunAgainst replaces the simulated Module with a scripted peer on a listener
 * thread, so tests can control when and how each frame is answered. SerialPortClass.rEnd is
 * static, so its value is state shared across tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using TTL2ETHModule;
using Xunit;

namespace TTL2ETHTest.Tests
{
    public class UpdateTests
    {
        /// <summary>
        /// Splits a built image file into header and payload, failing the test if parsing fails;
        /// only the payload is handed to UpdateFirmware.
        /// </summary>
        private static byte[] Data(byte[] file)
        {
            byte[] top, data;
            Assert.True(BELMEZAData.getFromBytes(file, out top, out data));
            return data;
        }

        private static List<int> Run(UpdateFirmware update, string expected)
        {
            List<int> progress = new List<int>();
            // Each add takes a lock on the list, so values reported from several threads don't
            // interleave.
            update.showProgress = p => { lock (progress) progress.Add(p); };
            using (Dialogs dialogs = new Dialogs())
            {
                update.Start();
                // The failure text joins every recorded message with "|", so a timeout shows what
                // was displayed instead.
                Assert.True(dialogs.WaitMessage(expected, 30000), string.Join("|", dialogs.Messages));
            }
            return progress;
        }

        [Fact]
        public void WholeUpdateOverTheNetworkLeavesTheImageInTheModule()
        {
            byte[] data = Data(Images.Make(1, true, 1000));
            Module module = new Module();
            int port = Ui.FreePort();
            module.Listen(port);
            TCPSocket tcp = new TCPSocket(TCPType.TCPClient, "127.0.0.1", port, 0);
            Assert.True(tcp.tcpOpen());

            // The success message must appear, and the module must end up holding exactly the
            // payload.
            List<int> progress = Run(new UpdateFirmware(new SerialPortClass(), tcp, data, ConnType.Net), "OK. 请重启设备");

            Assert.Equal(data, module.Image);
            Assert.Equal(100, progress.Last());
            tcp.tcpClose();
        }

        [Fact]
        public void NetworkClosedDuringTheUpdateEndsItInFailure()
        {
            Module module = new Module();
            int port = Ui.FreePort();
            module.Listen(port);
            TCPSocket tcp = new TCPSocket(TCPType.TCPClient, "127.0.0.1", port, 0);
            Assert.True(tcp.tcpOpen());
            // the user closes the link once the module has taken the first data frame
            tcp.minetTcpCMD += answer => { if (answer[0] == 0x5A && answer[1] == 8) tcp.tcpClose(); };
            // The failure message is expected, and the module stores no image.
            Run(new UpdateFirmware(new SerialPortClass(), tcp, Data(Images.Make(1, true, 1000)), ConnType.Net), "升级失败");
            Assert.Null(module.Image);
        }

        [Fact]
        public void WholeUpdateOverTheSerialCableLeavesTheImageInTheModule()
        {
            Cable cable = new Cable();
            byte[] data = Data(Images.Make(1, false, 700));
            Module module = new Module();
            module.OpenSerial(cable.ModuleEnd);
            // The program end of the cable is opened at 115200 baud, 8 data bits, no parity, one
            // stop bit.
            SerialPortClass com = new SerialPortClass { _comName = cable.ProgramEnd, _baudRate = 115200, _dataBit = 8, _parity = Parity.None, _stopBits = StopBits.One };
            Assert.True(com.OpenSerial());
            // The port is closed in finally, so a failed assertion doesn't leave it open for later
            // tests.
            try
            {
                List<int> progress = Run(new UpdateFirmware(com, new TCPSocket(), data, ConnType.Com), "OK. 请重启设备");
                Assert.Equal(data, module.Image);
                Assert.Equal(100, progress.Last());
            }
            finally
            {
                com.CloseSerial();
            }
        }

        [Fact]
        public void HeaderChecksPassAValidImageOnlyAndGiveAllAfter512Bytes()
        {
            byte[] file = Images.Make(1, true, 1500);
            string path = Ui.TempFile(".belmeza");
            File.WriteAllBytes(path, file);
            byte[] top, data;
            Assert.True(GetBELMEZAFileData.GetBELMEZATop(path, out top, out data));
            // The header is the first 1024 bytes, while the payload starts at offset 512, so both
            // hold bytes 512 to 1023.
            Assert.Equal(file.Take(1024), top);
            Assert.Equal(file.Skip(512), data);

            foreach (int at in new[] { 0, 5, 0x101, 100, 700, 2011 })
            {
                byte[] bad = (byte[])file.Clone();
                // Flipping bit 2 of one byte (XOR 0x04) must make the check fail, whether the byte
                // is in the header or in the payload.
                bad[at] ^= 0x04;
                File.WriteAllBytes(path, bad);
                Assert.False(GetBELMEZAFileData.GetBELMEZATop(path, out top, out data), "changed byte " + at);
            }
            // A 511-byte file, one short of 512, is rejected.
            File.WriteAllBytes(path, file.Take(511).ToArray());
            Assert.False(GetBELMEZAFileData.GetBELMEZATop(path, out top, out data));
        }

        [Fact]
        public void CrcsAndFramesFollowTheStandardCrc32()
        {
            byte[] check = System.Text.Encoding.ASCII.GetBytes("123456789");
            // 0xCBF43926 is the well-known CRC-32 check value for the ASCII digits 1 to 9.
            Assert.Equal(0xCBF43926u, CRC.StdCRC(check, check.Length));
            Crc crc = new Crc();
            crc.add(check.Take(4).ToArray());
            crc.add(check.Skip(4).ToArray());
            // Feeding 4 bytes and then 5 gives the same value as one pass, so the state carries
            // across add calls.
            Assert.Equal(0xCBF43926L, crc.getVal());

            byte[] image = { 0x10, 0x20 };
            Assert.Equal(new byte[] { 0x11, 0x20 }, crc.flagCovert(image));
            // flagCovert returns a changed copy; the caller's array keeps 0x10.
            Assert.Equal(0x10, image[0]);

            SendEntityV2 send = new SendEntityV2();
            send.setCMD(new byte[] { 1 }.Concat(send.getCMD(7)).ToArray());
            send.setStationMAC(new byte[] { 1, 2, 3, 4, 5, 6 });
            byte[] frame = new ManageProtocal_V2().fillCmdAndPayLoad(send.getCMD(11), send.getPayLoad());
            // Layout: 0xA5, command 11, byte 1, length 0x0006 big-endian, then the six MAC bytes.
            Assert.Equal(new byte[] { 0xA5, 11, 1, 0, 6, 1, 2, 3, 4, 5, 6 }, frame.Take(11));
            uint sum = CRC.StdCRC(frame, 11);
            // The frame ends with the CRC-32 of its first 11 bytes, most significant byte first.
            Assert.Equal(new[] { (byte)(sum >> 24), (byte)(sum >> 16), (byte)(sum >> 8), (byte)sum }, frame.Skip(11));
        }

        private static byte[] Answer(byte stage, byte status, byte percent)
        {
            byte[] a = { 0x5A, stage, status, percent, 2, 4, 6, 8, 10, 12, 0 };
            // The last byte is the byte-truncated sum of the first ten; for Answer(8, 0, 40) that
            // is 90+8+0+40+2+4+6+8+10+12 = 180.
            a[10] = (byte)a.Take(10).Sum(b => b);
            return a;
        }

        [Fact]
        public void AnswersInPiecesBrokenOrFailedSetTheState()
        {
            RecEntity rec = new RecEntity();
            List<int> resend = new List<int>();
            List<int> shown = new List<int>();
            rec.reSend = stage => resend.Add(stage);
            rec.disprogress = p => shown.Add(p);

            byte[] done = Answer(8, 0, 40);
            // A stray leading byte and only four bytes of the answer leave the state at wait.
            rec.reciveData(new byte[] { 0x33 }.Concat(done.Take(4)).ToArray());
            Assert.Equal(RecEntity.Progress.wait, rec.progress);
            rec.reciveData(done.Skip(4).ToArray());
            Assert.Equal(RecEntity.Progress.complete, rec.progress);
            Assert.Equal(new byte[] { 2, 4, 6, 8, 10, 12 }, rec.stationMAC);
            Assert.Equal(new[] { 40 }, shown);

            byte[] broken = Answer(8, 0, 50);
            // Changing the percent without updating the checksum makes the sum wrong, which must
            // trigger a stage 8 resend and count one P8 timeout.
            broken[3] = 60;
            rec.reciveData(broken);
            Assert.Equal(new[] { 8 }, resend);
            Assert.Equal(1, rec.P8TimeOut);

            // Two answers arriving in one chunk are both parsed, so the resend count reaches 2.
            rec.reciveData(Answer(7, 2, 0).Concat(Answer(7, 2, 0)).ToArray());
            Assert.Equal(2, rec.P7reSend);
            Assert.Equal(RecEntity.Progress.wait, rec.progress);

            rec.reciveData(Answer(8, 3, 100));
            Assert.Equal(RecEntity.Progress.error, rec.progress);
            // Status 3 sets the error state and the static result to failed.
            Assert.Equal(SerialPortClass.Result.failed, SerialPortClass.rEnd);
        }

        /// <summary>An update of 300 bytes over the network, with a peer that plays the module on its connection.</summary>
        private static void RunAgainst(Action<Socket> module, string expected)
        {
            // Port 0 lets the system pick a free port, which is read back for the client.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // A background thread accepts one connection and runs the peer script on it, so the
            // thread doesn't keep the test process alive.
            new Thread(() => module(listener.AcceptSocket())) { IsBackground = true }.Start();
            TCPSocket tcp = new TCPSocket(TCPType.TCPClient, "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, 0);
            Assert.True(tcp.tcpOpen());
            Run(new UpdateFirmware(new SerialPortClass(), tcp, Data(Images.Make(1, true, 300)), ConnType.Net), expected);
            tcp.tcpClose();
            listener.Stop();
        }

        private static byte[] ReadFrom(Stream stream, int count)
        {
            byte[] b = new byte[count];
            // Reads until count bytes have arrived; a Read returning 0 means the stream ended
            // early, and null is returned.
            for (int at = 0, n; at < count; at += n)
                if ((n = stream.Read(b, at, count - at)) == 0)
                    return null;
            return b;
        }

        [Fact]
        public void EachFrameWaitsForTheAnswerBeforeItThatComesLate()
        {
            // data frames taken ("in") and late answers sent ("out"), in order
            List<string> seen = new List<string>();
            RunAgainst(s =>
            {
                NetworkStream stream = new NetworkStream(s);
                // Sends the answer after a delay of 1200 ms and records "out" under the same lock
                // as "in", so the list keeps send order.
                Action<byte[]> late = answer => Task.Delay(1200).ContinueWith(_ => { lock (seen) { seen.Add("out"); s.Send(answer); } });
                int chunks = 0, taken = 0, fives = 0;
                // One opening byte is read and answered with stage 0xA9 before frames are parsed.
                ReadFrom(stream, 1);
                s.Send(Answer(0xA9, 0, 0));
                byte[] head;
                while ((head = ReadFrom(stream, 5)) != null)
                {
                    // Body length is bytes 3 and 4 big-endian plus 4 CRC bytes; a length of 0x0006
                    // reads 10 more bytes.
                    byte[] rest = ReadFrom(stream, (head[3] << 8 | head[4]) + 4);
                    if (head[1] == 13)
                    {
                        // The chunk count sits at offset 12 of the command 13 body and sets the
                        // percent base below.
                        chunks = rest[12];
                        s.Send(Answer(4, 0, 0));
                    }
                    else if (head[1] == 7)
                        s.Send(Answer(7, 0, 0));
                    else if (head[1] == 5 && fives++ == 0)
                        late(Answer(5, 0, 0));
                    else if (head[1] == 11)
                    {
                        lock (seen) seen.Add("in");
                        // With 3 chunks the answers report 33, 66 and 100.
                        late(Answer(8, 0, (byte)(++taken * 100 / chunks)));
                    }
                }
            }, "OK. 请重启设备");

            // the stage 5 answer comes before the first data frame, each frame's answer before the next
            lock (seen)
            {
                int outs = 0, frames = 0;
                foreach (string e in seen)
                {
                    if (e == "out")
                        outs++;
                    else
                        Assert.True(outs > frames++, string.Join(" ", seen));
                }
                // A 300-byte payload must go out as exactly 3 data frames.
                Assert.Equal(3, frames);
            }
        }

        [Fact]
        public void ModuleThatKeepsAskingForTheFrameAgainEndsTheUpdateInFailure()
        {
            RunAgainst(s =>
            {
                byte[] buffer = new byte[1024];
                try
                {
                    // Every frame is answered with stage 7, status 2, until the client closes; the
                    // SocketException from the closed connection is ignored.
                    while (s.Receive(buffer) > 0)
                        s.Send(Answer(7, 2, 0));
                }
                catch (SocketException) { }
            }, "升级失败");
        }
    }
}
