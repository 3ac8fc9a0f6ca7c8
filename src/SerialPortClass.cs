/*
 * Wraps one serial port, shared by all instances through the static Port, for sending command
 * frames and collecting replies. OpenSerial copies the stored settings into the port, subscribes
 * SerialPortReceive and opens it, and CloseSerial undoes both. Each DataReceived call reads the
 * waiting bytes in receData, which stores them as ComReceData and as a hex string, passes them to
 * the hook, signals answerCome and raises BufferReceChange. sendCMDSerial pairs SendData with that
 * signal to block until a reply has stopped arriving. Outside test mode, incoming bytes are read
 * only after setRecHook has supplied a hook.
 */
using System;
using System.Text;
using System.IO.Ports;

using System.Threading;
using System.Timers;

namespace TTL2ETHTest
{
    public class SerialPortClass
    {
        #region 定义事件
        public event EventHandler BufferReceChange; //定义数据接收更新事件
        public event EventHandler ConnStateChange;  //定义连接状态发生变化

        public event EventHandler COMReceiveSumChange; //定义数据的接收计数
        #endregion


        #region 将事件内容传递
        /// <summary>
        /// Raised from receData after ComReceData, receStr and the hook call are done, so handlers
        /// can read the new data.
        /// </summary>
        private void OnCOMBufferReceChange(EventArgs eventArgs)
        {
            if (BufferReceChange != null)
            {
                //这个if的判断也不能少
                //有些时候可能某些服务器端不需要这个事件，但是却不能错误某个客户端的注册而导致程序出错，对任意客户端都是如此，这是必须的判断
                BufferReceChange(this, eventArgs);
            }

        }

        //事件内容向主程序窗体传递
        private void OnCOMConnStateChange(EventArgs eventArgs)
        {
            // Every caller updates connState before calling this, so handlers reading _connState
            // see the new state.
            if (ConnStateChange != null)
            {
                ConnStateChange(this, eventArgs);
            }

        }


        //事件内容向主程序窗体传递
        private void OnCOMReceiveSumChange(EventArgs eventArgs)
        {
            if (COMReceiveSumChange != null)
            {
                COMReceiveSumChange(this, eventArgs);
            }
        }

        #endregion

        private string comName;
        public string _comName
        {
            get { return comName; }
            set { comName = value; }
        }

        private int baudRate;
        public int _baudRate
        {
            get { return baudRate; }
            set { baudRate = value; }
        }

        private StopBits stopBits;
        public StopBits _stopBits
        {
            get { return stopBits; }
            set { stopBits = value; }
        }


        private Parity parity;
        public Parity _parity
        {
            get { return parity; }
            set { parity = value; }
        }


        private int dataBit;
        public int _dataBit
        {
            get { return dataBit; }
            set { dataBit = value; }
        }

        private System.Text.Encoding encod;

        private bool connState;
        public bool _connState
        {
            get { return connState; }
            set { connState = value; }
        }

        /// <summary>
        /// Replaced by a new array on each read, so it holds only the most recent chunk, not a
        /// whole reply.
        /// </summary>
        private byte[] ComReceData;
        public byte[] _ComReceData
        {
            get { return ComReceData; }
            set { ComReceData = value; }

        }

        private byte[] caclyBuffer;
        public byte[] _caclyBuffer//计算速率使用的缓冲区
        {
            get { return caclyBuffer; }
            set { caclyBuffer = value; }
        }

        //-------------------------------------------
        public static SerialPort Port = new SerialPort();

        /// <summary>
        /// 升级的最终结果
        /// </summary>
        public enum Result
        {
            none,
            successd,
            failed,
        }

        public static Result rEnd = Result.none;

        //收到的每一块数据都交给钩子
        private Action<byte[]> recHook;

        //收到应答
        private AutoResetEvent answerCome = new AutoResetEvent(false);

        System.Threading.Thread threadReceData;//接收“接收流”的数据

        public SerialPortClass()
        {

        }

        /// <summary>
        /// Returns true only when the port opens. If the port is already open, it returns false and
        /// raises no event. A bad setting, such as a baud rate left at 0 or a null port name,
        /// throws inside the try and is reported as a failed open.
        /// </summary>
        public bool OpenSerial()
        {
            if (Port.IsOpen == false)
            {
                try
                {
                    Port.PortName = comName;
                    Port.BaudRate = baudRate;
                    Port.Parity = parity;
                    Port.StopBits = stopBits;
                    Port.DataBits = dataBit;

                    Port.NewLine = "\r\n";
                    Port.RtsEnable = true;
                    //接收数据的委托函数
                    Port.DataReceived += new SerialDataReceivedEventHandler(SerialPortReceive);
                    
                    Port.Open();

                    connState = true;
                    OnCOMConnStateChange(new EventArgs());
                    
                    return connState;
                }
                catch (Exception)
                {
                    //打开失败：撤销上面的委托，再次打开时不重复
                    Port.DataReceived -= new SerialDataReceivedEventHandler(SerialPortReceive);
                    connState = false;
                    OnCOMConnStateChange(new EventArgs());
                    
                    return connState;
                }
            }
            return false;
        }

        //串口接收数据事件
        public void SerialPortReceive(Object sender, SerialDataReceivedEventArgs e)
        {

            //テストモード

            if(isTest == true)
            {
             receData();

                // In test mode each chunk stops and restarts the timer at 50 ms, so it elapses
                // only once 50 ms pass with no new data.
                comCaclyTimer.Stop();

                comCaclyTimer.Interval = 50;

                if (comCaclyTimer != null)
                {
                    comCaclyTimer.Enabled = true;
                }
            }
            else if (recHook != null)
            {
                // With no hook outside test mode, nothing is read and the bytes stay in the
                // driver's buffer.
                receData();
            }
        }

        /// <summary>
        /// The hook runs on the thread that raises DataReceived and receives each chunk's array.
        /// Passing null stops reading outside test mode.
        /// </summary>
        public void setRecHook(Action<byte[]> hook)
        {
            recHook = hook;
        }

        /// <summary>
        /// 发送一帧命令，等待模块应答或超时
        /// </summary>
        public void sendCMDSerial(byte[] buffer)
        {
            // Clears any signal left by earlier unsolicited data, so the wait below counts only
            // data that arrives after this send.
            answerCome.Reset();
            SendData(buffer);
            //应答可能分几块到达：第一块最多等1秒，之后等到50毫秒内没有新数据
            if (answerCome.WaitOne(1000))
            {
                // Example: chunks arrive at t, t+30 and t+70 ms. The loop ends with a timeout at
                // t+120. If no reply comes within 1 s, the method returns silently. ComReceData
                // then holds only the last chunk.
                while (answerCome.WaitOne(50)) { }
            }
        }
        
        public bool isTest{ set; get; }

        public string receStr{ set; get; }

         //receData方法
        public void receData()
        {
            int i = 0 ;
            int length = Port.BytesToRead;
            // With nothing waiting, it returns without signalling answerCome or raising an event.
            if (length < 1)
            {
                return;
            }
            try
            {
                ComReceData = new byte[length];
                receStr = "";
                for (i = 0; i < length; i++)
                {
                    ComReceData[i] = (byte)Port.ReadByte();
                    // receStr gathers the whole read, two hex digits and a space a byte, e.g. 0x0A
                    // 0x0B gives "0A 0B ".
                    receStr += ComReceData[i].ToString("X2");
                    receStr += " ";
                }

                if (recHook != null)
                {
                    recHook(ComReceData);
                }
                // Set only after the hook returns, so sendCMDSerial cannot finish its wait before
                // the hook has handled the chunk.
                answerCome.Set();
                OnCOMBufferReceChange(new EventArgs());
                
            }
            catch (Exception)
            {
            
            }

            }
        
        public bool SendData(byte[] buffer) //发送数据
        {
            try
            {
                // Returns true even when nothing is written because the buffer is null or empty or
                // the port is closed. It returns false only if Write throws.
                if ((buffer != null) && (buffer.Length > 0) && (Port.IsOpen == true))
                {
                    Port.Write(buffer, 0, buffer.Length);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public bool CloseSerial()
        {
            // Returns false in every case. When the port is already closed, no event is raised.
            if (Port.IsOpen == true)
            {
                try
                {
                    // Unsubscribing before Close keeps repeated open and close cycles from
                    // attaching SerialPortReceive more than once.
                    Port.DataReceived -= new SerialDataReceivedEventHandler(SerialPortReceive);
                    Port.Close();

                    connState = false;

                    OnCOMConnStateChange(new EventArgs());
                    
                    return connState;
                }
                catch (Exception)
                {
                    connState = false;

                    OnCOMConnStateChange(new EventArgs());
                    
                    return connState;
                }
            }

            return false;
        }


        /// <summary>
        /// Starts with a 2000 ms interval. SerialPortReceive changes it to 50 ms on the first chunk
        /// received in test mode.
        /// </summary>
        public System.Timers.Timer comCaclyTimer = new System.Timers.Timer(2000);

        private void ComTest_Elapsed(object sender, ElapsedEventArgs e)
        {
            comCaclyTimer.Stop();
        }
    }       
    
}
