/*
 * Uploads a firmware image to the device over the serial port or a TCP socket, on its own thread.
 * crcCheckInit first frames the whole image to compute a chunk CRC and an image CRC32 and sends
 * them in an info frame. UpdateThread then runs two handshake stages and streams the image in
 * 128-byte frames, waiting on each until the shared RecEntity reports complete or error. Replies
 * reach RecEntity through a hook on the chosen transport, and RecEntity drives progress, resets
 * and resends through the callbacks set here. Failures show a message box and end the thread.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Net.Sockets;
using System.IO.Ports;

namespace TTL2ETHTest
{
    class UpdateFirmware
    {
        private SerialPortClass _sp;
        private TCPSocket _tcp;
        /// <summary>
        /// Chooses whether _sp or _tcp carries every send and receive; the other one is not
        /// touched.
        /// </summary>
        private ConnType _connType;
        /// <summary>
        /// 1-based number of the data frame being sent during the transfer.
        /// </summary>
        private int freamCount;
        private byte[] firmWareData;
        private ManageProtocal_V2 manageProtocal;
        private SendEntityV2 sendEntity;
        private RecEntity recEntity;
        private Crc crcCheck;
        //升级进度(百分比)交给界面
        public Action<int> showProgress;

        public UpdateFirmware(SerialPortClass sp, TCPSocket tcp, byte[] data, ConnType conn)
        {
            _sp = sp;
            _tcp = tcp;
            // The clone keeps the stored image independent of the caller's array.
            firmWareData = (byte[])data.Clone();
            _connType = conn;
        }

        /// <summary>
        /// Returns at once; the outcome is reported only through message boxes and showProgress.
        /// </summary>
        public void Start()
        {
            Thread thread = new Thread(UpdateThread);
            thread.Start();
        }


        private void UpdateThread()
        {
            // Sent raw without framing; SendCMD swallows any send error.
            SendCMD(new byte[1]{0xA9});

            // Runs before flagCovert, so the length and CRCs in the info frame describe the image
            // as it was passed in.
            crcCheckInit(firmWareData);

            //将CTRL第一位置1
            firmWareData = crcCheck.flagCovert(firmWareData);

            // These replace the instances crcCheckInit created, so the ctrl bytes set on its
            // SendEntityV2 do not carry into the stages below.
            manageProtocal = new ManageProtocal_V2();
            sendEntity = new SendEntityV2();
            recEntity = new RecEntity();
            freamCount = 0;

            recEntity.disprogress = new Action<int>((e) =>
            {
                Console.Write("更新中..." + e.ToString() + "%\n");
                // showProgress is called on whichever thread invokes disprogress, not marshalled
                // to a UI thread, so a handler that touches controls must marshal itself.
                if (showProgress != null)
                    showProgress(e);
            });


            recEntity.resetMyStateParamter = new Action(() =>
            {
                //下一帧等模块的新应答
                recEntity.progress = RecEntity.Progress.wait;
                recEntity.P4reSend = 0;
                recEntity.P4TimeOut = 0;

                recEntity.P8reSend = 0;
                recEntity.P8TimeOut = 0;
            });

            // Only stages 4 and 8 produce a resend, built from commands 14 and 15 with the current
            // payload; any other stage number is ignored.
            recEntity.reSend = new Action<int>((e) =>
            {
                switch (e)
                {
                    case 4:
                        recEntity.P4reSend = 0;
                        recEntity.compileP4reSendCMD(
                            manageProtocal.fillCmdAndPayLoad(sendEntity.getCMD(14), sendEntity.getPayLoad()),
                            _connType.ToString() + " Stage4 "
                            );
                        break;

                    case 8:
                        recEntity.P8reSend = 0;
                        recEntity.compileP8reSendCMD(
                            manageProtocal.fillCmdAndPayLoad(sendEntity.getCMD(15), sendEntity.getPayLoad()),
                            _connType.ToString() + " Stage8 "
                            );
                        break;

                    default:
                        break;
                }

            });

            // The receive hook is attached before the first send so that replies to it reach
            // recEntity.
            if (_connType == ConnType.SerialPort)
            {
                _sp.setRecHook((byte[] redata) =>
                {
                    recEntity.reciveData(redata);
                });
            }
            else
            {
                //TCP
                _tcp.minetTcpCMD += new TCPSocket.manageTcpCMD((e) =>
                {
                    recEntity.reciveData(e);
                });
            }



            //创建发送
            {
                byte[] cmd = sendEntity.getCMD(7);
                byte[] ctrl = new byte[1] { 0 };
                // Puts a zero ctrl byte in front of the command-7 bytes and stores the result back
                // into sendEntity before the stage starts.
                sendEntity.setCMD(ctrl.Concat(cmd).ToArray());
                //清除重发计数器
                recEntity.P7reSend = 0;
                recEntity.P7TimeOut = 0;
                //循环发送，直到发送成功
                while (true)
                {
                    // Re-sends on every pass with no delay until RecEntity reports complete, error
                    // or more than five stage-7 resends; a TCP send exception aborts at once.
                    if (_connType == ConnType.SerialPort)
                    {
                        _sp.sendCMDSerial(manageProtocal.fillCmdAndPayLoad(sendEntity.getCMD(7), sendEntity.getPayLoad()));
                    }
                    else
                    {
                        try
                        {
                            _tcp.sendCMDTCP(manageProtocal.fillCmdAndPayLoad(sendEntity.getCMD(7), sendEntity.getPayLoad()));
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("升级失败");
                            return;
                        }
                    }
                    // An error state without too many resends ends the upload with no message.
                    if (recEntity.P7reSend > 5 || recEntity.progress == RecEntity.Progress.error)
                    {
                        if (recEntity.P7reSend > 5)
                            MessageBox.Show("升级失败");

                        return;
                    }
                    else if (recEntity.progress == RecEntity.Progress.complete)
                    {
                        recEntity.resetMyStateParamter();
                        break;
                    }
                }
            }

            {
                byte[] cmd = sendEntity.getCMD(5);
                byte[] ctrl = new byte[1] { 0 };
                sendEntity.setCMD(ctrl.Concat(cmd).ToArray());
                //清除重发计数器
                recEntity.P5reSend = 0;
                recEntity.P5TimeOut = 0;
                //循环发送，直到发送成功
                while (true)
                {
                    // Same loop as the stage above, for command 5 with its own P5 counters.
                    if (_connType == ConnType.SerialPort)
                    {
                        _sp.sendCMDSerial(manageProtocal.fillCmdAndPayLoad(sendEntity.getCMD(5), sendEntity.getPayLoad()));
                    }
                    else
                    {
                        try
                        {
                            _tcp.sendCMDTCP(manageProtocal.fillCmdAndPayLoad(sendEntity.getCMD(5), sendEntity.getPayLoad()));
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("升级失败");
                            return;
                        }
                    }
                    if (recEntity.P5reSend > 5 || recEntity.progress == RecEntity.Progress.error)
                    {
                        if (recEntity.P5reSend > 5)
                            MessageBox.Show("升级失败");

                        return;
                    }
                    else if (recEntity.progress == RecEntity.Progress.complete)
                    {
                        recEntity.resetMyStateParamter();
                        break;
                    }
                }
            }

            // Frame count and last-frame size: a 300-byte image gives ft 3 and remaind 44, so
            // frames of 128, 128 and 44; 256 bytes gives ft 2 and remaind 0, so the last frame is
            // a full 128.
            int ft = ((int)(Math.Ceiling(firmWareData.Length / 128.0F)));
            int remaind = firmWareData.Length % 128;

            //开始传输固件
            freamCount = 1;
            // Set before the first frame so the wait loop does not mistake the previous stage's
            // state for this frame's reply.
            recEntity.progress = RecEntity.Progress.wait;
            for (int i = 0; i < ft; i++, freamCount++)
            {
                int payLoadLength = 128;
                byte[] sendData;
                byte[] fwPayload;

                //支持动态STA//AP
                if (recEntity.stationMAC != null)
                    sendEntity.setStationMAC((byte[])recEntity.stationMAC.Clone());

                if (i >= (ft - 1))
                {
                    payLoadLength = (remaind == 0) ? 128 : remaind;
                }
                //每128个字节发送一帧，将第2帧之后的所有编号置为1
                if (freamCount == 2)
                {
                    byte[] cmd = sendEntity.getCMD(7);
                    byte[] ctrl = new byte[1] { 0x01 };
                    sendEntity.setCMD(ctrl.Concat(cmd).ToArray());
                }
                fwPayload = new byte[payLoadLength];
                // Frame i covers image bytes from i*128, matching the slices crcCheckInit used for
                // its chunk CRC.
                Array.Copy(firmWareData, i * 128, fwPayload, 0, payLoadLength);
                // Logging only; the value is not sent.
                Console.Write("Calculated crc32:" + CRC.StdCRC(fwPayload, fwPayload.Length).ToString().ToUpper() + "\n");
                sendData = manageProtocal.fillCmdAndPayLoad(sendEntity.getCMD(11), fwPayload);

                if (_connType == ConnType.SerialPort)
                {
                    _sp.sendCMDSerial(sendData);
                }
                else
                {
                    try
                    {
                        _tcp.sendCMDTCP(sendData);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("升级失败");
                        return;
                    }
                }

                // The frame is sent once; this loop only waits, spinning while the state is wait
                // and sleeping 80 ms in any other in-progress state, and retransmission goes
                // through the reSend callback.
                while(true)
                {
                    //处理结果
                    if (recEntity.P8reSend > 5 || recEntity.progress == RecEntity.Progress.error)
                    {
                        if (recEntity.P8reSend > 5)
                            MessageBox.Show("升级失败");

                        return;
                    }
                    else if (recEntity.progress == RecEntity.Progress.complete)
                    {
                        recEntity.resetMyStateParamter();
                        break;
                    }
                    else if (recEntity.progress == RecEntity.Progress.wait)
                    {

                    }
                    else
                    {
                        Thread.Sleep(80);
                    }
                }
            }

            // rEnd is read from SerialPortClass for both transports; any other result ends the
            // thread with no message.
            if (SerialPortClass.rEnd == SerialPortClass.Result.successd)
            {
                MessageBox.Show("OK. 请重启设备");
            }
        }

        /// <summary>
        /// Send errors are swallowed here, so failures of the initial byte or the info frame are
        /// silent.
        /// </summary>
        private void SendCMD(byte[] data)
        {
            try
            {
                if (_connType == ConnType.SerialPort)
                {
                    _sp.sendCMDSerial(data);
                }
                else
                {
                    _tcp.sendCMDTCP(data);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds every data frame once, only to checksum them, and then sends the 25-byte info
        /// payload: command byte, image length, chunk size, chunk count, chunk CRC and image CRC32,
        /// followed by a CRC over those bytes, each value written big-endian.
        /// </summary>
        private void crcCheckInit(byte[] data)
        {
            //数据分帧
            int ft = ((int)(Math.Ceiling(data.Length / 128.0F)));
            int remaind = data.Length % 128;
            // 128 + 32 + 42 = 202; this value, not the 128-byte payload size, goes into the info
            // frame's chunk-size field.
            const int chunkSize = 128 + 32 + 42;

            crcCheck = new Crc();


            sendEntity = new SendEntityV2();
            manageProtocal = new ManageProtocal_V2();

            byte[] sendData;
            //开始传输固件
            int snCounter;
            //传输帧计数
            for (snCounter = 1; snCounter <= ft; snCounter++)
            {
                int payLoadLength = 128;
                byte[] payload;

                if (snCounter >= ft)
                {
                    payLoadLength = (remaind == 0) ? 128 : remaind;
                }

                //每128个字节发送一帧，将第2帧之后的所有编号置为1
                if (snCounter == 2)
                {
                    byte[] cmd = sendEntity.getCMD(7);
                    byte[] ctrl = new byte[1] { 0x01 };
                    sendEntity.setCMD(ctrl.Concat(cmd).ToArray());
                }
                // Same slice as the transfer loop: frame n takes up to 128 bytes starting at
                // (n-1)*128.
                payload = data.Skip((snCounter - 1) * 128).Take(payLoadLength).ToArray();

                sendData = manageProtocal.fillCmdAndPayLoad(sendEntity.getCMD(11), payload);

                // The chunk CRC covers whole framed packets, headers included, not only the
                // payload bytes.
                crcCheck.add(sendData);

            }

            //校验信息
            byte[] content = new byte[1 + 4 + 4 + 4 + 4 + 4 + 4];

            //cmd
            content[0] = sendEntity.getCMD(9)[0];

            //fill length
            UInt32 length = (UInt32)data.Length;
            // Big-endian: a length of 300 (0x0000012C) is written as 00 00 01 2C.
            content[1] = (byte)((length & 0xFF000000) >> 24);
            content[2] = (byte)((length & 0x00ff0000) >> 16);
            content[3] = (byte)((length & 0x0000ff00) >> 8);
            content[4] = (byte)((length & 0x000000ff) >> 0);

            //chunkSize
            UInt32 temp = (UInt32)chunkSize;
            content[5] = (byte)((temp & 0xFF000000) >> 24);
            content[6] = (byte)((temp & 0x00ff0000) >> 16);
            content[7] = (byte)((temp & 0x0000ff00) >> 8);
            content[8] = (byte)((temp & 0x000000ff) >> 0);

            //chunkCount
            UInt32 tempCount = (UInt32)ft;
            content[9] = (byte)((tempCount & 0xFF000000) >> 24);
            content[10] = (byte)((tempCount & 0x00ff0000) >> 16);
            content[11] = (byte)((tempCount & 0x0000ff00) >> 8);
            content[12] = (byte)((tempCount & 0x000000ff) >> 0);

            //chunkCRC
            UInt32 val = (UInt32)crcCheck.getVal();
            content[13] = (byte)((val & 0xFF000000) >> 24);
            content[14] = (byte)((val & 0x00ff0000) >> 16);
            content[15] = (byte)((val & 0x0000ff00) >> 8);
            content[16] = (byte)((val & 0x000000ff) >> 0);

            //fw CRC
            UInt32 tempCRC32 = CRC.StdCRC(data, data.Length);
            content[17] = (byte)((tempCRC32 & 0xFF000000) >> 24);
            content[18] = (byte)((tempCRC32 & 0x00ff0000) >> 16);
            content[19] = (byte)((tempCRC32 & 0x0000ff00) >> 8);
            content[20] = (byte)((tempCRC32 & 0x000000ff) >> 0);

            //上面已经进行了全文件的校验，此处不在进行重复校验
            crcCheck = new Crc();
            crcCheck.add(content);
            // Computed over all 25 bytes while the last four are still zero, then written into
            // those four bytes.
            long crcfinal = crcCheck.getVal();

            //创建发送CRC CRC.NET 不足4位
            temp = (UInt32)crcfinal;
            content[21] = (byte)((temp & 0xFF000000) >> 24);
            content[22] = (byte)((temp & 0x00ff0000) >> 16);
            content[23] = (byte)((temp & 0x0000ff00) >> 8);
            content[24] = (byte)((temp & 0x000000ff) >> 0);

            //创建发送
            byte[] infoCmd = sendEntity.getCMD(13);
            byte[] infoCtrl = new byte[1] { 0 };
            sendEntity.setCMD(infoCtrl.Concat(infoCmd).ToArray());
            sendData = manageProtocal.fillCmdAndPayLoad(sendEntity.getCMD(13), content);

             SendCMD(sendData);

             // Leaves crcCheck holding only the sent info frame; UpdateThread then calls
             // flagCovert on this instance.
             crcCheck = new Crc();
             crcCheck.add(sendData);
        }
    }
}
