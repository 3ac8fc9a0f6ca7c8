// Stand-in for the TTL-to-Ethernet module (the device itself), so that the program can be tried
// and tested on this machine. Its network side listens on a loopback TCP port or connects to the
// program's TCP server; its serial side is the far end of the virtual serial cable
// (stubs/vcable). Like the module it passes bytes between its two sides, answers setting
// commands ("TTL2ET+WAN.IP=<address>\r\n": "OK\r\n" for a valid IPv4 address, which it keeps,
// else "ERROR\r\n"), and plays the module's side of a firmware update on either side, as
// src/ManageProtocal_V2.cs writes it down: a lone A9 byte starts it, the final result ends it.
//
// Usage: mono TTL2ETHModule.exe (--listen PORT | --connect HOST:PORT) [--tty PATH]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using TTL2ETHTest;

namespace TTL2ETHModule
{
    public class Module
    {
        public static readonly byte[] MAC = { 0x02, 0x54, 0x54, 0x4C, 0x32, 0x45 };

        private readonly object sync = new object();
        private Stream net;
        private Stream tty;
        // sides in update mode, with their bytes not read yet
        private readonly Dictionary<Stream, List<byte>> updating = new Dictionary<Stream, List<byte>>();
        private readonly Dictionary<Stream, byte[]> lastAnswer = new Dictionary<Stream, byte[]>();
        private byte[] info;
        private List<byte> chunks = new List<byte>();
        private int chunkCount;

        /// <summary>The image written by the last update that passed its checks.</summary>
        public byte[] Image { get; private set; }

        /// <summary>The WAN IP address last taken.</summary>
        public string WanIP { get; private set; }

        public static void Main(string[] args)
        {
            Module module = new Module();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--listen")
                {
                    module.Listen(int.Parse(args[i + 1]));
                }
                else if (args[i] == "--connect")
                {
                    string[] hostPort = args[i + 1].Split(':');
                    module.Connect(hostPort[0], int.Parse(hostPort[1]));
                }
                else if (args[i] == "--tty")
                {
                    module.OpenSerial(args[i + 1]);
                }
            }
            Console.WriteLine("module " + BitConverter.ToString(MAC) + " running; Ctrl+C ends it");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Network side: takes one connection at a time on 127.0.0.1:port.</summary>
        public void Listen(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Start(() =>
            {
                while (true)
                {
                    Pump(listener.AcceptTcpClient().GetStream(), true);
                }
            });
        }

        /// <summary>Network side: connects to the program's TCP server, again when dropped.</summary>
        public void Connect(string host, int port)
        {
            Start(() =>
            {
                while (true)
                {
                    try
                    {
                        Pump(new TcpClient(host, port).GetStream(), true);
                    }
                    catch (SocketException)
                    {
                    }
                    Thread.Sleep(1000);
                }
            });
        }

        /// <summary>Serial side: the far end of the virtual serial cable.</summary>
        public void OpenSerial(string path)
        {
            FileStream stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            Start(() => Pump(stream, false));
        }

        private static void Start(ThreadStart loop)
        {
            Thread thread = new Thread(loop);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Pump(Stream side, bool isNet)
        {
            lock (sync)
            {
                if (isNet)
                {
                    net = side;
                }
                else
                {
                    tty = side;
                }
            }
            byte[] buffer = new byte[4096];
            try
            {
                int n;
                while ((n = side.Read(buffer, 0, buffer.Length)) > 0)
                {
                    Handle(side, buffer.Take(n).ToArray());
                }
            }
            catch (IOException)
            {
            }
            lock (sync)
            {
                updating.Remove(side);
            }
            side.Close();
        }

        private void Handle(Stream side, byte[] data)
        {
            lock (sync)
            {
                string text = Encoding.ASCII.GetString(data);
                if (updating.ContainsKey(side))
                {
                    updating[side].AddRange(data);
                    ReadFrames(side);
                }
                else if (data.Length == 1 && data[0] == 0xA9)
                {
                    updating[side] = new List<byte>();
                    Answer(side, 0xA9, 0, 0);
                }
                else if (text.StartsWith("TTL2ET+") && text.EndsWith("\r\n"))
                {
                    string answer = Setting(text.Substring(7, text.Length - 9)) ? "OK\r\n" : "ERROR\r\n";
                    Console.Write(text.Substring(0, text.Length - 2) + ": " + answer);
                    Send(side, Encoding.ASCII.GetBytes(answer));
                }
                else
                {
                    Send(side == net ? tty : net, data);
                }
            }
        }

        private bool Setting(string command)
        {
            Match m = Regex.Match(command, @"^WAN\.IP=(\d{1,3})\.(\d{1,3})\.(\d{1,3})\.(\d{1,3})$");
            if (!m.Success || m.Groups.Cast<Group>().Skip(1).Any(g => int.Parse(g.Value) > 255))
            {
                return false;
            }
            WanIP = command.Substring(7);
            return true;
        }

        // A5 | code | ctrl | len (2) | payload | CRC-32
        private void ReadFrames(Stream side)
        {
            List<byte> buffer = updating[side];
            while (true)
            {
                int head = buffer.IndexOf(0xA5);
                if (head < 0)
                {
                    buffer.Clear();
                    return;
                }
                buffer.RemoveRange(0, head);
                if (buffer.Count < 5)
                {
                    return;
                }
                int length = buffer[3] << 8 | buffer[4];
                if (length > 1024)
                {
                    buffer.RemoveAt(0);
                    continue;
                }
                if (buffer.Count < 9 + length)
                {
                    return;
                }
                byte[] frame = buffer.Take(9 + length).ToArray();
                buffer.RemoveRange(0, frame.Length);
                uint crc = (uint)(frame[5 + length] << 24 | frame[6 + length] << 16 | frame[7 + length] << 8 | frame[8 + length]);
                Take(side, frame[1], frame[2], frame.Skip(5).Take(length).ToArray(), crc == CRC.StdCRC(frame, 5 + length));
                if (!updating.ContainsKey(side))
                {
                    return;
                }
            }
        }

        private void Take(Stream side, byte code, byte ctrl, byte[] payload, bool good)
        {
            byte stage = code == 13 ? (byte)4 : code == 11 ? (byte)8 : code;
            if (!good)
            {
                Answer(side, stage, 2, 0);
                return;
            }
            switch (code)
            {
                case 13:
                    byte[] check = (byte[])payload.Clone();
                    Array.Clear(check, 21, 4);
                    Crc crc = new Crc();
                    crc.add(check);
                    if (payload.Length != 25 || (uint)crc.getVal() != Word(payload, 21))
                    {
                        Answer(side, 4, 2, 0);
                        return;
                    }
                    info = payload;
                    chunkCount = (int)Word(payload, 9);
                    chunks.Clear();
                    Answer(side, 4, 0, 0);
                    break;
                case 7:
                case 5:
                    Answer(side, code, (byte)(info == null ? 3 : 0), 0);
                    break;
                case 11:
                    if (info == null)
                    {
                        Answer(side, 8, 3, 0);
                        break;
                    }
                    if (ctrl == 0)
                    {
                        chunks.Clear();
                    }
                    chunks.AddRange(payload);
                    int received = (chunks.Count + 127) / 128;
                    if (received < chunkCount)
                    {
                        Answer(side, 8, 0, (byte)(received * 100 / chunkCount));
                        break;
                    }
                    byte[] image = chunks.ToArray();
                    if (image.Length > 0)
                    {
                        image[0] &= 0xFE;
                    }
                    bool written = image.Length == Word(info, 1) && CRC.StdCRC(image, image.Length) == Word(info, 17);
                    if (written)
                    {
                        Image = image;
                        Console.WriteLine("image written: " + image.Length + " bytes, CRC-32 " + CRC.StdCRC(image, image.Length).ToString("X8"));
                    }
                    Answer(side, 8, (byte)(written ? 0 : 3), 100);
                    info = null;
                    updating.Remove(side);
                    break;
                case 14:
                case 15:
                    byte[] last;
                    if (lastAnswer.TryGetValue(side, out last))
                    {
                        Send(side, last);
                    }
                    break;
            }
        }

        private static uint Word(byte[] data, int at)
        {
            return (uint)(data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3]);
        }

        // 5A | stage | status | percent | MAC (6) | sum
        private void Answer(Stream side, byte stage, byte status, byte percent)
        {
            byte[] answer = new byte[] { 0x5A, stage, status, percent }.Concat(MAC).Concat(new byte[1]).ToArray();
            answer[10] = (byte)answer.Take(10).Sum(b => b);
            lastAnswer[side] = answer;
            Send(side, answer);
        }

        private static void Send(Stream side, byte[] data)
        {
            if (side == null)
            {
                return;
            }
            try
            {
                side.Write(data, 0, data.Length);
                side.Flush();
            }
            catch (Exception)
            {
            }
        }
    }
}
