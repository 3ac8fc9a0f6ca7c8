/*
 * Polls MainForm's serial and network links on a WinForms timer, so each tick runs on the UI
 * thread and can set the labels directly. Each tick derives the online flag, the peer label, the
 * total bytes received and a bytes-per-second rate. Serial bytes are counted by this class's own
 * event handler, and network bytes are taken from the socket's running total.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace TTL2ETHTest
{
    /// <summary>
    /// 定时查询主窗体打开的连接：模块是否在线、对端地址、已收字节数和接收速率
    /// </summary>
    public class ManageProtocal
    {
        private Label progressValue;
        private Label lab_Atkadr;
        private Stopwatch sw;
        private bool isBELMEZAOnline;
        private TextBox timerIntervalBox;
        private Label cycleHZ;
        private MainForm mainForm;
        private Timer timer = new Timer();
        private long comReceSum = 0;
        private long lastSum = 0;

        public ManageProtocal(Label progressValue, Label lab_Atkadr, Stopwatch sw, bool isBELMEZAOnline,
                              TextBox timerIntervalBox, Label cycleHZ, MainForm mainForm)
        {
            this.progressValue = progressValue;
            this.lab_Atkadr = lab_Atkadr;
            this.sw = sw;
            this.isBELMEZAOnline = isBELMEZAOnline;
            this.timerIntervalBox = timerIntervalBox;
            this.cycleHZ = cycleHZ;
            this.mainForm = mainForm;
            //串口收到的字节计数
            mainForm.serialPort.BufferReceChange += (sender, e) => comReceSum += mainForm.serialPort._ComReceData.Length;

            // Restarted here and after every tick, so each rate covers only the time since the
            // previous one.
            sw.Restart();
            timer.Interval = Interval();
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        //轮询间隔(ms)，无效时为1000
        private int Interval()
        {
            int interval;
            // For example "250" gives 250, while "abc", "0" or "-5" give 1000.
            return (int.TryParse(timerIntervalBox.Text, out interval) && interval > 0) ? interval : 1000;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Read again on each tick because MainForm replaces tcpSocket whenever the network is
            // opened.
            TCPSocket tcp = mainForm.tcpSocket;
            SerialPortClass com = mainForm.serialPort;

            //模块是否在线：有连接打开
            isBELMEZAOnline = com._connState || tcp._connState;
            mainForm.isBELMEZAOnline = isBELMEZAOnline;

            //对端地址
            if (tcp._connState)
            {
                lab_Atkadr.Text = tcp._currentIP + ":" + tcp._currentPort;
            }
            else if (com._connState)
            {
                lab_Atkadr.Text = com._comName;
            }
            else
            {
                lab_Atkadr.Text = "--";
            }

            //已收字节数和每秒字节数
            long sum = comReceSum + tcp._tcpReceiveSum;
            double seconds = sw.Elapsed.TotalSeconds;
            progressValue.Text = sum.ToString();
            if (seconds > 0)
            {
                // Example: lastSum 5000, sum 7000 and 2.0 s elapsed give 1000 B/s. Math.Max clamps
                // the rate to 0 if the total has dropped below lastSum.
                cycleHZ.Text = ((long)(Math.Max(0, sum - lastSum) / seconds)).ToString() + " B/s";
            }
            lastSum = sum;
            sw.Restart();
            // Re-read on each tick, so an edit to the interval box takes effect from the next
            // tick.
            timer.Interval = Interval();
        }

        public void stopTimer()
        {
            timer.Stop();
        }
    }
}
