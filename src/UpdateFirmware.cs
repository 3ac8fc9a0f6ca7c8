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
        private object _sp;
        private object _tcp;
        private ConnType _connType;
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
            firmWareData = (byte[])data.Clone();
            _connType = conn;
        }

        public void Start()
        {
            Thread thread = new Thread(UpdateThread);
            thread.Start();
        }


        private void UpdateThread()
        {
            SendCMD(new byte[1]{0xA9});

            crcCheckInit((byte[])firmWareData.Clone());

            //将CTRL第一位置1
            firmWareData = crcCheck.flagCovert((byte[])firmWareData.Clone());

            manageProtocal = new ManageProtocal_V2();
            sendEntity = new SendEntityV2();
            recEntity = new RecEntity();
            freamCount = 0;

            (recEntity as RecEntity).disprogress = new Action<int>((e) =>
            {
                Console.Write("更新中..." + e.ToString() + "%\n");
                if (showProgress != null)
                    showProgress(e);
            });


            (recEntity as RecEntity).resetMyStateParamter = new Action(() =>
            {
                //下一帧等模块的新应答
                (recEntity as RecEntity).progress = RecEntity.Progress.wait;
                (recEntity as RecEntity).P4reSend = 0;
                (recEntity as RecEntity).P4TimeOut = 0;

                (recEntity as RecEntity).P8reSend = 0;
                (recEntity as RecEntity).P8TimeOut = 0;
            });

            (recEntity as RecEntity).reSend = new Action<int>((e) =>
            {
                switch (e)
                {
                    case 4:
                        (recEntity as RecEntity).P4reSend = 0;
                        (recEntity as RecEntity).compileP4reSendCMD(
                            (byte[])manageProtocal.fillCmdAndPayLoad((byte [])sendEntity.getCMD(14), (byte[])sendEntity.getPayLoad()).Clone(),
                            _connType.ToString() + " Stage4 "
                            );
                        break;

                    case 8:
                        (recEntity as RecEntity).P8reSend = 0;
                        (recEntity as RecEntity).compileP8reSendCMD(
                            (byte[])manageProtocal.fillCmdAndPayLoad((byte[])sendEntity.getCMD(15), (byte[])sendEntity.getPayLoad()).Clone(),
                            _connType.ToString() + " Stage8 "
                            );
                        break;

                    default:
                        break;
                }

            });

            if (_connType == ConnType.SerialPort)
            {
                (_sp as SerialPortClass).setRecHook((byte[] redata) =>
                {
                    (recEntity as RecEntity).reciveData((byte[])redata);
                });
            }
            else
            {
                //TCP
                (_tcp as TCPSocket).minetTcpCMD += new TCPSocket.manageTcpCMD((e) =>
                {
                    (recEntity as RecEntity).reciveData((byte[])e);
                });
            }



            //创建发送
            {
                byte[] ssss = (byte[])sendEntity.getCMD(7);
                byte[] last = new byte[1] { 0 };
                sendEntity.setCMD(last.Concat(ssss).ToArray());
                //清除重发计数器
                (recEntity as RecEntity).P7reSend = 0;
                (recEntity as RecEntity).P7TimeOut = 0;
                //循环发送，直到发送成功
                while (true)
                {
                    if (_connType == ConnType.SerialPort)
                    {
                        (_sp as SerialPortClass).sendCommendTORadio((byte[])manageProtocal.fillCmdAndPayLoad((byte[])sendEntity.getCMD(7), (byte[])sendEntity.getPayLoad()).Clone());
                    }
                    else
                    {
                        try
                        {
                            (_tcp as TCPSocket).sendCMDTCP((byte[])manageProtocal.fillCmdAndPayLoad((byte[])sendEntity.getCMD(7), (byte[])sendEntity.getPayLoad()).Clone());
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("升级失败");
                            return;
                        }
                    }
                    if ((recEntity as RecEntity).P7reSend > 5 || (recEntity as RecEntity).progress == RecEntity.Progress.error)
                    {
                        if ((recEntity as RecEntity).P7reSend > 5)
                            MessageBox.Show("升级失败");

                        return;
                    }
                    else if ((recEntity as RecEntity).progress == RecEntity.Progress.complete)
                    {
                        (recEntity as RecEntity).resetMyStateParamter();
                        break;
                    }
                }
            }

            {
                byte[] ssss = (byte[])sendEntity.getCMD(5);
                byte[] last = new byte[1] { 0 };
                sendEntity.setCMD(last.Concat(ssss).ToArray());
                //清除重发计数器
                (recEntity as RecEntity).P5reSend = 0;
                (recEntity as RecEntity).P5TimeOut = 0;
                //循环发送，直到发送成功
                while (true)
                {
                    if (_connType == ConnType.SerialPort)
                    {
                        (_sp as SerialPortClass).sendCommendTORadio((byte[])manageProtocal.fillCmdAndPayLoad((byte[])sendEntity.getCMD(5), (byte[])sendEntity.getPayLoad()).Clone());
                    }
                    else
                    {
                        try
                        {
                            (_tcp as TCPSocket).sendCMDTCP((byte[])manageProtocal.fillCmdAndPayLoad((byte[])sendEntity.getCMD(5), (byte[])sendEntity.getPayLoad()).Clone());
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("升级失败");
                            return;
                        }
                    }
                    if ((recEntity as RecEntity).P5reSend > 5 || (recEntity as RecEntity).progress == RecEntity.Progress.error)
                    {
                        if ((recEntity as RecEntity).P5reSend > 5)
                            MessageBox.Show("升级失败");

                        return;
                    }
                    else if ((recEntity as RecEntity).progress == RecEntity.Progress.complete)
                    {
                        (recEntity as RecEntity).resetMyStateParamter();
                        break;
                    }
                }
            }

            int ft = ((int)(Math.Ceiling(firmWareData.Length / 128.0F)));
            int remaind = firmWareData.Length % 128;

            //开始传输固件
            freamCount = 1;
            (recEntity as RecEntity).progress = RecEntity.Progress.wait;
            for (int i = 0; i < ft; i++, freamCount++)
            {
                int payLoadLength = 128;
                byte[] sendData;
                byte[] fwPayload;

                //支持动态STA//AP
                if ((recEntity as RecEntity).stationMAC != null)
                    (sendEntity as SendEntityV2).setStationMAC((byte[])(recEntity as RecEntity).stationMAC.Clone());

                if (i >= (ft - 1))
                {
                    payLoadLength = (remaind == 0) ? 128 : remaind;
                }
                //每128个字节发送一帧，将第2帧之后的所有编号置为1
                if (freamCount == 2)
                {
                    byte[] ssss = (byte[])sendEntity.getCMD(7);
                    byte[] last = new byte[1] { 0x01 };
                    sendEntity.setCMD(last.Concat(ssss).ToArray());
                }
                fwPayload = new byte[payLoadLength];
                Array.Copy(firmWareData, i * 128, fwPayload, 0, payLoadLength);
                Console.Write("Calculated crc32:" + CRC.StdCRC(fwPayload, fwPayload.Length).ToString().ToUpper() + "\n");
                sendData = (byte[])(manageProtocal.fillCmdAndPayLoad((byte[])sendEntity.getCMD(11), fwPayload));

                if (_connType == ConnType.SerialPort)
                {
                    (_sp as SerialPortClass).sendCommendTORadio((byte[])sendData.Clone());
                }
                else
                {
                    try
                    {
                        (_tcp as TCPSocket).sendCMDTCP((byte[])sendData.Clone());
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("升级失败");
                        return;
                    }
                }

                while(true)
                {
                    //处理结果
                    if ((recEntity as RecEntity).P8reSend > 5 || (recEntity as RecEntity).progress == RecEntity.Progress.error)
                    {
                        if ((recEntity as RecEntity).P8reSend > 5)
                            MessageBox.Show("升级失败");

                        return;
                    }
                    else if ((recEntity as RecEntity).progress == RecEntity.Progress.complete)
                    {
                        (recEntity as RecEntity).resetMyStateParamter();
                        break;
                    }
                    else if ((recEntity as RecEntity).progress == RecEntity.Progress.wait)
                    {

                    }
                    else
                    {
                        Thread.Sleep(80);
                    }
                }
            }

            if (SerialPortClass.rEnd == SerialPortClass.Result.successd)
            {
                MessageBox.Show("OK. 请重启设备");
            }
        }

        private void SendCMD(byte[] date)
        {
            try
            {
                if (_connType == ConnType.SerialPort)
                {
                    (_sp as SerialPortClass).sendCommendTORadio((byte[])date);
                }
                else
                {
                    (_tcp as TCPSocket).sendCMDTCP((byte[])date);
                }
            }
            catch (Exception)
            {
            }
        }

        private void crcCheckInit(byte[] data)
        {
            //数据分帧
            int ft = ((int)(Math.Ceiling(data.Length / 128.0F)));
            int remaind = data.Length % 128;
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
                    byte[] ssss = (byte[])sendEntity.getCMD(7);
                    byte[] last = new byte[1] { 0x01 };
                    sendEntity.setCMD(last.Concat(ssss).ToArray());
                }
                payload = data.Skip((snCounter - 1) * 128).Take(payLoadLength).ToArray();

                sendData = (byte[])(manageProtocal.fillCmdAndPayLoad((byte[])sendEntity.getCMD(11), (byte[])payload));

                crcCheck.add((byte[])sendData.Clone());

            }

            //校验信息
            byte[] content = new byte[1 + 4 + 4 + 4 + 4 + 4 + 4];

            //cmd
            content[0] = sendEntity.getCMD(9)[0];

            //fill length
            UInt32 length = (UInt32)data.Length;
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
            long valTemp = crcCheck.getVal();
            UInt32 val = (UInt32)valTemp;
            content[13] = (byte)((val & 0xFF000000) >> 24);
            content[14] = (byte)((val & 0x00ff0000) >> 16);
            content[15] = (byte)((val & 0x0000ff00) >> 8);
            content[16] = (byte)((val & 0x000000ff) >> 0);

            //fw CRC
            UInt32 tempCRC32 = (UInt32)CRC.StdCRC(data, data.Length);
            content[17] = (byte)((tempCRC32 & 0xFF000000) >> 24);
            content[18] = (byte)((tempCRC32 & 0x00ff0000) >> 16);
            content[19] = (byte)((tempCRC32 & 0x0000ff00) >> 8);
            content[20] = (byte)((tempCRC32 & 0x000000ff) >> 0);

            //上面已经进行了全文件的校验，此处不在进行重复校验
            crcCheck = new Crc();
            crcCheck.add((byte[])content.Clone());
            long crcfinal = crcCheck.getVal();

            //创建发送CRC CRC.NET 不足4位
            temp = (UInt32)crcfinal;
            content[21] = (byte)((temp & 0xFF000000) >> 24);
            content[22] = (byte)((temp & 0x00ff0000) >> 16);
            content[23] = (byte)((temp & 0x0000ff00) >> 8);
            content[24] = (byte)((temp & 0x000000ff) >> 0);

            //创建发送
            byte[] ssss2 = (byte[])sendEntity.getCMD(13);
            byte[] last2 = new byte[1] { 0 };
            sendEntity.setCMD(last2.Concat(ssss2).ToArray());
            sendData = (byte[])(manageProtocal.fillCmdAndPayLoad((byte[])sendEntity.getCMD(13), (byte[])content));

             SendCMD(sendData);

             crcCheck = new Crc();
             crcCheck.add((byte[])sendData.Clone());
        }
    }
}
