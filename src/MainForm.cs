/*
 * Main test window that owns the serial and network links, shows what arrives on either in the
 * receive box, and opens the configuration and firmware update dialogs. Load fills the baud list,
 * starts the port scanner and creates ManageProtocal, whose timer then reads these public fields
 * on every tick. Closing the form stops the scanner thread and the timer, then closes the links.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace TTL2ETHTest
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// 串口连接和网络连接，固件升级也用它们
        /// </summary>
        public SerialPortClass serialPort = new SerialPortClass();
        /// <summary>
        /// ManageProtocal reads this field on every tick, so it holds an instance before the
        /// network is first opened; btn_NetOpen_Click replaces it on each open.
        /// </summary>
        public TCPSocket tcpSocket = new TCPSocket();
        public ManageProtocal manageProtocal;
        public Stopwatch sw = new Stopwatch();
        /// <summary>
        /// Passed by value into ManageProtocal, which then keeps this field current by assigning it
        /// on each tick.
        /// </summary>
        public bool isBELMEZAOnline = false;

        private ScanningSerialPort scanningSerialPort;
        private bool netOpen = false;
        //网络接收区已显示到的字节总数
        private long netShown = 0;

        public MainForm()
        {
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            cmb_Baudrate.Items.AddRange(controlValue.cmbBaudrates.ToArray());
            // Requires controlValue.cmbBaudrates to hold at least 11 entries, or setting the index
            // throws.
            cmb_Baudrate.SelectedIndex = 10;
            cmb_NetMode.SelectedIndex = 0;

            //测试模式下串口接收才交出数据
            serialPort.isTest = true;
            serialPort.BufferReceChange += new EventHandler(serialPort_BufferReceChange);

            scanningSerialPort = new ScanningSerialPort(this, cmb_Port);
            scanningSerialPort.monitorSerialPortChange();

            // Its constructor starts the polling timer at once, so both links must already exist
            // here.
            manageProtocal = new ManageProtocal(progressValue, lab_Atkadr, sw, isBELMEZAOnline,
                                                timerIntervalBox, cycleHZ, this);
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            //串口扫描线程不会自己结束
            scanningSerialPort.MonitorCom.Abort();
            manageProtocal.stopTimer();
            serialPort.CloseSerial();
            if (netOpen)
            {
                tcpSocket.tcpClose();
            }
        }

        //打开/关闭串口
        private void btn_SerialOpen_Click(object sender, EventArgs e)
        {
            if (serialPort._connState)
            {
                serialPort.CloseSerial();
                btn_SerialOpen.Text = "打开串口";
                return;
            }
            // Returns null when no port can be used, and the click then ends with a message.
            string name = scanningSerialPort.proceGetOpenSerialPortName(cmb_Port.Text);
            if (name == null)
            {
                MessageBox.Show("没有可用的串口", "提示");
                return;
            }
            //扫描线程可能已经打开了它
            serialPort.CloseSerial();
            serialPort._comName = name;
            serialPort._baudRate = Convert.ToInt32(cmb_Baudrate.Text);
            serialPort._dataBit = 8;
            serialPort._parity = Parity.None;
            serialPort._stopBits = StopBits.One;
            if (serialPort.OpenSerial())
            {
                btn_SerialOpen.Text = "关闭串口";
            }
            else
            {
                MessageBox.Show("串口打开失败", "提示");
            }
        }

        //打开/关闭网络
        private void btn_NetOpen_Click(object sender, EventArgs e)
        {
            if (netOpen)
            {
                tcpSocket.tcpClose();
                netOpen = false;
                btn_NetOpen.Text = "打开网络";
                return;
            }
            // The cast relies on the order of items in cmb_NetMode matching TCPType's values;
            // Convert.ToInt32 throws FormatException on non-numeric port text.
            tcpSocket = new TCPSocket((TCPType)cmb_NetMode.SelectedIndex, txb_TargetIP.Text,
                                      Convert.ToInt32(textBox3.Text), Convert.ToInt32(txb_LocalPort.Text));
            tcpSocket.BufferReceChange += new EventHandler(tcpSocket_BufferReceChange);
            // tcpSocket_BufferReceChange counts new bytes as _tcpReceiveSum minus netShown, so
            // netShown starts again at 0 with each new socket.
            netShown = 0;
            if (tcpSocket.tcpOpen())
            {
                netOpen = true;
                btn_NetOpen.Text = "关闭网络";
            }
            else
            {
                MessageBox.Show("网络打开失败", "提示");
            }
        }

        private void btn_SerialSend_Click(object sender, EventArgs e)
        {
            serialPort.SendData(Encoding.Default.GetBytes(txb_SerialSend.Text));
        }

        private void btn_NetSend_Click(object sender, EventArgs e)
        {
            tcpSocket.SendData(Encoding.Default.GetBytes(txb_NetSend.Text));
        }

        private void serialPort_BufferReceChange(object sender, EventArgs e)
        {
            ShowRece("[串口] ", serialPort._ComReceData);
        }

        //取出接收缓冲区里新到的字节
        private void tcpSocket_BufferReceChange(object sender, EventArgs e)
        {
            TCPSocket tcp = (TCPSocket)sender;
            byte[] buffer = tcp._tcpReceData;
            long sum = tcp._tcpReceiveSum;
            // The receive buffer is read as a ring indexed by the running total modulo its length.
            // If more than a full buffer arrived since the last event, only the latest
            // buffer.Length bytes are taken. Example: length 1024, netShown 1000 and sum 1100 give
            // count 100, read from indices 1000..1023 and then 0..75.
            int count = (int)Math.Min(sum - netShown, buffer.Length);
            byte[] data = new byte[count];
            for (int i = 0; i < count; i++)
            {
                data[i] = buffer[(sum - count + i) % buffer.Length];
            }
            netShown = sum;
            ShowRece("[网络] ", data);
        }

        //接收区在界面线程上显示
        private void ShowRece(string from, byte[] data)
        {
            string text = from + Encoding.Default.GetString(data) + Environment.NewLine;
            // BeginInvoke queues the append on the UI thread and returns at once. It needs a
            // window handle, so data that arrives before the handle exists or after disposal is
            // not shown.
            if (!IsDisposed && IsHandleCreated)
            {
                BeginInvoke(new Action(() => txb_Receive.AppendText(text)));
            }
        }

        private void btn_FactoryConfig_Click(object sender, EventArgs e)
        {
            new FactoryConfigFile().ShowDialog(this);
        }

        private void btn_SerialUpdate_Click(object sender, EventArgs e)
        {
            // The serial button passes false and the network button passes true, together with
            // this form.
            new FrameUpdateFrom(this, false).ShowDialog(this);
        }

        private void btn_NetUpdate_Click(object sender, EventArgs e)
        {
            new FrameUpdateFrom(this, true).ShowDialog(this);
        }

        private void btn_NetConfig_Click(object sender, EventArgs e)
        {
            // Requires an opened network whose socketClient is set; NetConfigForm gets the current
            // tcpSocket.
            if (!netOpen || tcpSocket.socketClient == null)
            {
                MessageBox.Show("请先连接模块", "提示");
                return;
            }
            new NetConfigForm(tcpSocket).ShowDialog(this);
        }
    }
}
