/*
 * Turns a text file of hex byte values, read from a fixed path, into an encrypted frame listing
 * written to a .bin file the user picks. The first 64 bytes are copied unchanged as a header. Each
 * following 4-byte group is XORed with the constant's two bytes and wrapped in an 8-byte frame:
 * 0xFE, a 16-bit offset, the four bytes, and a check byte from CRC16. Every byte is written as
 * "0xNN, " text, and one closing frame ends the file. byteFileList is shared state and is cleared
 * at the start of each run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.IO;
using System.Windows.Forms;

namespace TTL2ETHTest.FactoryConfig
{
    class Enrciption
    {
        //定义帧大小
        private int frameSize = 3300;

        //定义加密常量
        private int encriptionConst = 0x4551;

        List<byte> byteList = new List<byte>();

        /// <summary>
        /// Holds the parsed input bytes for one run; the clear before reading keeps bytes from an
        /// earlier run out of the next output.
        /// </summary>
        List<byte> byteFileList = new List<byte>();

        /// <summary>
        /// 数据异或加密function
        /// </summary>
        /// <param name="buffer">4字节长度byte</param>
        private void dataEncription(byte[] buffer)
        {
            // The constant's high byte 0x45 goes into bytes 3 and 1 and its low byte 0x51 into
            // bytes 2 and 0, so the group 00 00 00 00 becomes 51 45 51 45.
            buffer[3] ^= (byte)(this.encriptionConst >> 8);
            buffer[2] ^= (byte)this.encriptionConst;
            buffer[1] ^= (byte)(this.encriptionConst >> 8);
            buffer[0] ^= (byte)this.encriptionConst;
        }


        /// <summary>
        /// 数据异或解密function
        /// </summary>
        /// <param name="buffer">4字节长度byte</param>
        private void dataDecrypt(byte[] buffer)
        {
            // XOR undoes itself, so the same key bytes restore the original group.
            dataEncription(buffer);
        }

        /// <summary>
        /// 加密配置文件码流
        /// </summary>
        public void readFileAndEncript()
        {
            //创建文件选择器
            OpenFileDialog openFileConfigDialog = new OpenFileDialog();   //创建引用FileDialog的”打开文件类”的新实例

            // The chosen file is the output target; the input is always read from the fixed path
            // below.
            openFileConfigDialog.Filter = "文件|*.bin;";                  //设置筛选格式 

            //若"打开文件"没有选择文件，则直接返回
            if (openFileConfigDialog.ShowDialog() != DialogResult.OK)
            {
                // Cancelling the dialog ends the run before anything is read or written.
                MessageBox.Show("没有选择正确的配置文件路径!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //读取flash配置文件,表头
            byteFileList.Clear();
            // Any failure, such as a missing input file, a bad hex line or a write error, is
            // caught below and shown in a message box.
            try
            {
                // 创建一个 StreamReader 的实例来读取文件 
                using (StreamReader sr = new StreamReader("C:\\belmeza_tools\\flashMap\\map_default.bin", new System.Text.UTF8Encoding()))
                {
                    string line;

                    // 从文件读取行，直到文件的末尾 
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Each line must hold a single hex value; "1A" gives 26, while non-hex
                        // text or a value above FF throws.
                        byteFileList.Add(Convert.ToByte(line, 16));
                    }

                    //不足64字节的分区头，不写输出文件
                    if (byteFileList.Count < 0x40)
                    {
                        // Because this throws before the writer is opened, a short input leaves
                        // the chosen file untouched.
                        throw new InvalidDataException("Flash映射文件不足64字节");
                    }

                    // The second argument false replaces the chosen file, so each run leaves only
                    // its own output there.
                    using (StreamWriter sw = new StreamWriter(openFileConfigDialog.FileName, false, new System.Text.UTF8Encoding()))
                    {
                        // One buffer is reused for every frame; all eight bytes are overwritten
                        // before each write.
                        byte[] buffer = new byte[8];
                        // Offset of the current group within the data after the header; only its
                        // low 16 bits reach the frame.
                        int indexLenght = 0;
                        // Frames cover only whole 4-byte groups after the 64-byte header; e.g. 141
                        // input bytes give (141-64)/4 = 19 frames, and the last byte is never
                        // written.
                        int encriptionLenght = (byteFileList.Count - 0x40) / 4;
                        // Shared by both loops: the header loop leaves it at 64, which is where
                        // the first data group starts.
                        int j = 0;

                        //读取分区头
                        for (; j < 64; j++)
                        {
                            sw.Write(string.Format("0x{0:X2}, ", byteFileList.ElementAt(j)));
                            // Adds a line break after every eighth byte, so the header takes eight
                            // lines.
                            if ((j % 8) == 7)
                            {
                                sw.Write("\r\n");
                            }
                        }
                        //加密剩余字节
                        for (int i = 0; i < encriptionLenght; i++)
                        {
                            // The offset is stored high byte first; the third frame has offset 8
                            // and gets 0x00, 0x08.
                            byte hightIndexByte = (byte)((indexLenght & 0x0000ff00) >> 8);
                            byte lowIndexByte = (byte)(indexLenght & 0x000000ff);
                            byte[] tempBuffer = new byte[4];
                            tempBuffer[0] = byteFileList.ElementAt(j);
                            tempBuffer[1] = byteFileList.ElementAt(j + 1);
                            tempBuffer[2] = byteFileList.ElementAt(j + 2);
                            tempBuffer[3] = byteFileList.ElementAt(j + 3);
                            j += 4;
                            dataEncription(tempBuffer);

                            buffer[0] = 0xFE;
                            buffer[1] = hightIndexByte;
                            buffer[2] = lowIndexByte;
                            // Advanced only after its bytes are taken, so the first frame carries
                            // offset 0.
                            indexLenght += 4;

                            buffer[3] = tempBuffer[0];
                            buffer[4] = tempBuffer[1];
                            buffer[5] = tempBuffer[2];
                            buffer[6] = tempBuffer[3];

                            // Must follow the filling of bytes 0 to 6, because the check byte
                            // covers exactly those seven.
                            buffer[7] = crcCheckByte(buffer);
                            for (int k = 0; k < 8; k++)
                            {
                                sw.Write(string.Format("0x{0:X2}, ", buffer[k]));
                                // Only true for the last byte, so each frame ends its own line.
                                if ((k % 8) == 7)
                                {
                                    sw.Write("\r\n");
                                }
                            }
                        }

                        // Closing frame: the 0xFE marker followed by seven 0xFF bytes, with no
                        // computed check byte.
                        sw.Write("0xFE, ");
                        sw.Write("0xFF, ");
                        sw.Write("0xFF, ");
                        sw.Write("0xFF, ");
                        sw.Write("0xFF, ");
                        sw.Write("0xFF, ");
                        sw.Write("0xFF, ");
                        sw.Write("0xFF, "); 
                    }
                }
            }
            catch (Exception e)
            {
                // 向用户显示出错消息 
                MessageBox.Show(e.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// Returns only the high byte of the 16-bit CRC over the first seven bytes, so data must
        /// hold at least seven.
        /// </summary>
        public byte crcCheckByte(byte[] data)
        {
            byte[] buf;
            CRC16(data, 7, out buf);
            return buf[0];
        }

        private void CRC16(byte[] srcData, int dataLenght, out byte[] buffer)
        {
            byte[] tempBuffer = new byte[2];
            // Starts from 0xFFFF and uses the reflected polynomial 0xA001, the same steps as the
            // common CRC-16/Modbus.
            ushort CRCResult = 0xffff;
            ushort CRCVal = 0xA001;
            for (int index = 0; index < dataLenght; index++)
            {


                CRCResult = (ushort)(CRCResult ^ (ushort)srcData[index]);
                for (byte loop = 0; loop < 8; loop++)
                {
                    // When the low bit is set, the value is shifted right and XORed with the
                    // polynomial; otherwise it is only shifted.
                    if ((CRCResult & 0x01) != 0)
                    {
                        CRCResult = (ushort)((CRCResult >> 1) & 0x7fff);
                        CRCResult = (ushort)(CRCResult ^ CRCVal);
                    }
                    else
                    {
                        CRCResult = (ushort)((CRCResult >> 1) & 0x7fff);
                    }
                }


            }
            // The result is split high byte first into a two-byte array.
            tempBuffer[0] = (byte)(CRCResult >> 8);
            tempBuffer[1] = (byte)(CRCResult);

            buffer = tempBuffer;

            return;
        }

        public byte[] DecryptData(string filePath)
        {
            return null;
        }


    }
}
