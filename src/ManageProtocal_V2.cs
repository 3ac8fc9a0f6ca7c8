// 固件升级协议 (the update protocol, over the serial or the network link)
//
// Host to module:
//   A9                   alone: enter update mode.
//   frame                A5 | code | ctrl | len (2) | payload | CRC-32 of all before it (4)
//                        ctrl is 0 on the first frame, 1 from the second data frame on.
//     code 7, 5          handshakes; payload: the module's address (6 bytes, zeros until known).
//     code 13            info; payload: 09 | image length | chunk size | chunk count |
//                        chunks' CRC | image CRC | own CRC, 4 bytes each. The own CRC is Crc over
//                        all 25 bytes with its own 4 still zero.
//     code 11            data; payload: the next 128 bytes of the image, the last may be shorter.
//     code 14, 15        ask the module to answer again, at stage 4 or 8; payload: the address.
//   The image's first byte is its CTRL byte: it goes out with bit 0 set, and the module clears
//   that bit again before it checks the image CRC.
// Module to host, one answer a frame:
//   5A | stage | status | percent | module address (6) | sum (low byte of the 10 before it)
//     stage              A9 update mode, 4 info, 7 and 5 handshakes, 8 data.
//     status             0 done, 1 busy, 2 send that frame again, 3 failed.
//   Stage 8 done carries the chunks received in percent; at 100 the module has checked the image
//   CRC and written the image, which is the final result (SerialPortClass.rEnd). A failed image
//   check answers stage 8 failed. Integers are big-endian; all CRC-32 are CRC.StdCRC's.
using System;
using System.Collections.Generic;
using System.Linq;

namespace TTL2ETHTest
{
    class ManageProtocal_V2
    {
        /// <summary>
        /// 组帧：A5 | 命令 | 长度 | 数据 | CRC-32
        /// </summary>
        public byte[] fillCmdAndPayLoad(byte[] cmd, byte[] payload)
        {
            List<byte> frame = new List<byte>();
            frame.Add(0xA5);
            frame.AddRange(cmd);
            frame.Add((byte)(payload.Length >> 8));
            frame.Add((byte)payload.Length);
            frame.AddRange(payload);
            uint crc = CRC.StdCRC(frame.ToArray(), frame.Count);
            frame.Add((byte)(crc >> 24));
            frame.Add((byte)(crc >> 16));
            frame.Add((byte)(crc >> 8));
            frame.Add((byte)crc);
            return frame.ToArray();
        }
    }

    class SendEntityV2
    {
        private byte ctrl = 0;
        private byte[] stationMAC = new byte[6];

        /// <summary>
        /// 命令n：命令码和控制字
        /// </summary>
        public byte[] getCMD(int n)
        {
            return new byte[] { (byte)n, ctrl };
        }

        /// <summary>
        /// cmd[0]为此后使用的控制字，其余为getCMD得到的命令
        /// </summary>
        public void setCMD(byte[] cmd)
        {
            ctrl = cmd[0];
        }

        public byte[] getPayLoad()
        {
            return (byte[])stationMAC.Clone();
        }

        public void setStationMAC(byte[] mac)
        {
            stationMAC = mac;
        }
    }

    class RecEntity
    {
        public enum Progress
        {
            wait,
            complete,
            error,
        }

        private const int answerLength = 11;
        private List<byte> received = new List<byte>();

        public Progress progress = Progress.wait;
        public int P4reSend, P4TimeOut, P5reSend, P5TimeOut, P7reSend, P7TimeOut, P8reSend, P8TimeOut;
        public byte[] stationMAC;
        public Action<int> disprogress;
        public Action resetMyStateParamter;
        public Action<int> reSend;

        /// <summary>
        /// 最近一次生成的重发请求帧
        /// </summary>
        public byte[] reSendCMD;

        public RecEntity()
        {
            SerialPortClass.rEnd = SerialPortClass.Result.none;
        }

        /// <summary>
        /// 读取模块的应答，应答可能分几块到达
        /// </summary>
        public void reciveData(byte[] data)
        {
            lock (received)
            {
                received.AddRange(data);
                while (true)
                {
                    int head = received.IndexOf(0x5A);
                    if (head < 0)
                    {
                        received.Clear();
                        return;
                    }
                    received.RemoveRange(0, head);
                    if (received.Count < answerLength)
                    {
                        return;
                    }
                    byte[] answer = received.Take(answerLength).ToArray();
                    received.RemoveRange(0, answerLength);
                    takeAnswer(answer);
                }
            }
        }

        private void takeAnswer(byte[] answer)
        {
            byte sum = 0;
            for (int i = 0; i < answerLength - 1; i++)
            {
                sum += answer[i];
            }
            int stage = answer[1];
            if (sum != answer[answerLength - 1])
            {
                //应答损坏，请模块再应答一次
                if (stage == 8)
                {
                    P8TimeOut++;
                }
                else
                {
                    P4TimeOut++;
                }
                if (reSend != null)
                {
                    reSend(stage == 8 ? 8 : 4);
                }
                return;
            }
            stationMAC = answer.Skip(4).Take(6).ToArray();
            switch (answer[2])
            {
                case 0:
                    if (stage == 8)
                    {
                        if (disprogress != null)
                        {
                            disprogress(answer[3]);
                        }
                        if (answer[3] >= 100)
                        {
                            SerialPortClass.rEnd = SerialPortClass.Result.successd;
                        }
                    }
                    progress = Progress.complete;
                    break;
                case 1:
                    progress = Progress.wait;
                    break;
                case 2:
                    if (stage == 4)
                    {
                        P4reSend++;
                    }
                    else if (stage == 5)
                    {
                        P5reSend++;
                    }
                    else if (stage == 7)
                    {
                        P7reSend++;
                    }
                    else
                    {
                        P8reSend++;
                    }
                    progress = Progress.wait;
                    break;
                default:
                    SerialPortClass.rEnd = SerialPortClass.Result.failed;
                    progress = Progress.error;
                    break;
            }
        }

        public void compileP4reSendCMD(byte[] frame, string tag)
        {
            compileReSendCMD(frame, tag);
        }

        public void compileP8reSendCMD(byte[] frame, string tag)
        {
            compileReSendCMD(frame, tag);
        }

        private void compileReSendCMD(byte[] frame, string tag)
        {
            reSendCMD = frame;
            Console.Write(tag + BitConverter.ToString(frame) + "\n");
        }
    }

    /// <summary>
    /// 累加的CRC-32
    /// </summary>
    class Crc
    {
        private uint crc = 0xFFFFFFFF;

        public void add(byte[] data)
        {
            crc = CRC.Update(crc, data, data.Length);
        }

        public long getVal()
        {
            return crc ^ 0xFFFFFFFF;
        }

        /// <summary>
        /// 复制固件，CTRL字节(固件第一个字节)第一位置1
        /// </summary>
        public byte[] flagCovert(byte[] image)
        {
            byte[] ret = (byte[])image.Clone();
            if (ret.Length > 0)
            {
                ret[0] |= 0x01;
            }
            return ret;
        }
    }

    /// <summary>
    /// 标准CRC-32 (多项式0xEDB88320，初值和结果异或0xFFFFFFFF)
    /// </summary>
    class CRC
    {
        private static readonly uint[] table = Enumerable.Range(0, 256).Select(n =>
        {
            uint c = (uint)n;
            for (int k = 0; k < 8; k++)
            {
                c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c;
        }).ToArray();

        public static uint StdCRC(byte[] data, int length)
        {
            return Update(0xFFFFFFFF, data, length) ^ 0xFFFFFFFF;
        }

        internal static uint Update(uint crc, byte[] data, int length)
        {
            for (int i = 0; i < length; i++)
            {
                crc = table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            }
            return crc;
        }
    }
}
