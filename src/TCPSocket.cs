/*
 * Wraps one network endpoint that works as a TCP server, a TCP client, a unicast UDP socket or a
 * multicast UDP member, chosen by tcpType before tcpOpen is called. Opening starts background
 * threads that read incoming bytes and pass them through StoreRece. StoreRece writes them into the
 * shared bufferRece ring at the offset given by the running receive total, hands a copy to
 * minetTcpCMD subscribers and signals answerCome; the reading thread then raises BufferReceChange.
 * SendData and tcpClose dispatch on the same tcpType, and sendCMDTCP and TTL2ET_SendByte build
 * request/answer waits on top of that receive path. The constructors that take arguments also
 * refill a static list of network adapter entries through GetIp.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Timers;
using System.Management;

namespace TTL2ETHTest
{
    /// <summary>
    /// Events are raised synchronously on whichever thread triggers them, and for the receive
    /// events that is a background socket thread, so handlers that touch WinForms controls have to
    /// marshal to the UI thread themselves.
    /// </summary>
    public class TCPSocket
    {
        /// <summary>
        /// 接收缓冲区收到数据
        /// </summary>
        public event EventHandler BufferReceChange;
        /// <summary>
        /// 连接状态改变
        /// </summary>
        public event EventHandler ConnStateChange;
        /// <summary>
        /// 接收数据大小改变
        /// </summary>
        public event EventHandler TcpReceiveSumChange;
        /// <summary>
        /// TCP状态改变
        /// </summary>
        public event EventHandler TcpStateChange;
        /// <summary>
        /// TCP客户端重连
        /// </summary>
        public event EventHandler TcpClientReconnect;
        /// <summary>
        /// TCP服务器接收到连接
        /// </summary>
        public event EventHandler TcpServerConnrct;
        /// <summary>
        /// 收到的数据，随到随发
        /// </summary>
        public event manageTcpCMD minetTcpCMD;

        /// <summary>
        /// Each call gets a new array trimmed to exactly the bytes of one receive, so a handler may
        /// keep it after the socket thread reuses its read buffer.
        /// </summary>
        public delegate void manageTcpCMD(byte[] data);

        /// <summary>
        /// 接收缓冲区收到数据
        /// </summary>
        private void OnBufferReceChange(EventArgs eventArgs)
        {
            // Each On... helper invokes its event only when there is at least one subscriber, so
            // an instance with no handlers attached runs without errors.
            if (this.BufferReceChange != null)
                this.BufferReceChange(this, eventArgs);
        }

        /// <summary>
        /// 连接状态改变
        /// </summary>
        private void OnConnStateChange(EventArgs eventArgs)
        {
            // Raised only from the _connState setter, which filters out assignments that do not
            // change the value.
            if (this.ConnStateChange != null)
                this.ConnStateChange(this, eventArgs);
        }
        /// <summary>
        /// 接收数据大小改变
        /// </summary>
        private void OnTcpReceiveSumChange(EventArgs eventArgs)
        {
            if (this.TcpReceiveSumChange != null)
                this.TcpReceiveSumChange(this, eventArgs);
        }
        /// <summary>
        /// TCP状态改变
        /// </summary>
        private void OnTcpStateChange(EventArgs eventArgs)
        {
            if (this.TcpStateChange != null)
                this.TcpStateChange(this, eventArgs);
        }
        /// <summary>
        /// TCP客户端重连
        /// </summary>
        private void OnTcpClientReconnect(EventArgs eventArgs)
        {
            if (this.TcpClientReconnect != null)
                this.TcpClientReconnect(this, eventArgs);
        }
        /// <summary>
        /// TCP服务器接收到连接
        /// </summary>
        private void OnTcpServerConnrct(EventArgs eventargs)
        {
            if (this.TcpServerConnrct != null)
                this.TcpServerConnrct(this, eventargs);
        }

        #region 连接状态对象以及相关设置
        ///<summary>
        ///连接状态
        ///</summary>
        private bool connState = false;//与TCP连接的状态

        /// <summary>
        /// Besides reporting state, this flag stops UdpReceThread when it turns false and makes
        /// sendCMDTCP throw. Assigning the same value twice raises ConnStateChange only once.
        /// </summary>
        public bool _connState
        {//get连接状态
            get { return connState; }
            set
            {
                if (connState != value)
                {//状态发生变换时产生状态改变消息
                    this.connState = value;
                    this.OnConnStateChange(EventArgs.Empty);
                }
            }
        }
        #endregion

        #region 要发送的IP和端口对象-设置
        /// <summary>
        /// 目标地址
        /// </summary>
        private string targetIp = "";

        public string _targetIP
        {
            get { return targetIp; }
            set { this.targetIp = value; }
        }

        /// <summary>
        /// 目标端口
        /// </summary>
        private int targetPort = 0;

        public int _targetPort
        {
            get { return targetPort; }
            set { this.targetPort = value; }
        }

        /// <summary>
        /// 本地地址
        /// </summary>
        public string _localIP
        {
            get
            {
                // Takes the first IPv4 address that the host name resolves to, skipping IPv6
                // entries.
                foreach (IPAddress a in Dns.GetHostAddresses(Dns.GetHostName()))
                {
                    if (a.AddressFamily == AddressFamily.InterNetwork)
                        return a.ToString();
                }
                // Returned when the host has no IPv4 address, so callers always get a parseable
                // dotted address.
                return "255.255.255.255";
            }
        }

        /// <summary>
        /// 当前IP地址
        /// </summary>
        private string currentIP = "";

        /// <summary>
        /// Holds the peer of the latest accepted server connection, client connect or received UDP
        /// datagram, and GetIp may also set it to a local address; UdpSendTargetIP replies to this
        /// address.
        /// </summary>
        public string _currentIP
        {
            get { return currentIP; }
            set { this.currentIP = value; }
        }

        /// <summary>
        /// 当前端口
        /// </summary>
        private int currentPort = 0;

        public int _currentPort
        {
            get { return currentPort; }
            set { this.currentPort = value; }
        }

        /// <summary>
        /// 本地端口
        /// </summary>
        private int localProt = 0;

        public int _localProt
        {
            get { return localProt; }
            set { this.localProt = value; }
        }
        #endregion

        #region TCP接收到的数据相关对象
        /// <summary>
        ///通过TCP接收到的数据的总数
        /// </summary>
        private long tcpReceiveSum = 0;

        /// <summary>
        /// The total is also the write offset into bufferRece used by StoreRece, so it must be
        /// raised only after each chunk has been stored; the setter raises TcpReceiveSumChange only
        /// when the value changes.
        /// </summary>
        public long _tcpReceiveSum
        {
            get { return tcpReceiveSum; }
            set
            {
                if (tcpReceiveSum != value)
                {
                    tcpReceiveSum = value;
                    this.OnTcpReceiveSumChange(EventArgs.Empty);
                }
            }
        }
        #endregion

        #region TCP接收到的数据相关对象
        /// <summary>
        ///通过TCP发送到的数据的总数
        /// </summary>
        private long tcpSendSum = 0;

        /// <summary>
        /// Unlike the receive total, a change here raises no event; SendData and TcpTest_Elapsed
        /// are the code that adds to it.
        /// </summary>
        public long _tcpSendSum
        {
            get { return tcpSendSum; }
            set
            {
                if (tcpSendSum != value)
                {
                    tcpSendSum = value;
                }
            }
        }
        #endregion

        #region TCP接收到的数据相关对象
        /// <summary>
        ///通过TCP接收到的数据
        /// </summary>
        public byte[] _tcpReceData
        {
            // Replacing the array changes the ring size that StoreRece wraps on, and Recv sizes
            // its next read chunk from the new length.
            get { return bufferRece; }
            set
            {
                this.bufferRece = value;
            }
        }
        #endregion

        #region 计时对象相关-设置
        /// <summary>
        /// 计数器
        /// </summary>
        public System.Timers.Timer tCPCaclyTimer = null;

        /// <summary>
        /// 计数器计数用的buffer
        /// </summary>
        private byte[] bufferRece = new byte[1024];
        /// <summary>
        /// Only the length of this array is used, by TcpTest_Elapsed, which adds it to the send
        /// total on each timer tick.
        /// </summary>
        private byte[] caclyBuffer = new byte[1024];

        public byte[] _caclyBuffer
        {
            get { return caclyBuffer; }
            set { caclyBuffer = value; }
        }
        #endregion

        #region 发送数据时发送的IP，直接硬编码并且关闭接收，验证数据是否真的发送出来

        /// <summary>
        /// 发送数据时发送的IP，直接硬编码并且关闭接收，验证数据是否真的发送出来
        /// </summary>
        private string testIpAddr = "";

        /// <summary>
        /// Destination address for TestSendData only; SendData never uses it.
        /// </summary>
        public string testIp
        {
            get { return testIpAddr; }
            set { testIpAddr = value; }
        }
        #endregion

        #region 接收数据线程对象
        /// <summary>
        /// 接收数据线程
        /// </summary>
        private Thread ReceiveData = null;
        #endregion

        #region Udp对象
        /// <summary>
        /// UdpClient对象
        /// </summary>
        private UdpClient udp = null;

        #endregion

        #region 字典对象和socket对象
        /// <summary>
        /// 客户连接项：监听线程和各接收线程同时使用
        /// </summary>
        private ConcurrentDictionary<string, Socket> clientConnectionItems = new ConcurrentDictionary<string, Socket>();

        /// <summary>
        /// //本地Socket
        /// </summary>
        public Socket _localSocket = null;

        /// <summary>
        /// 目标Socket
        /// </summary>
        public Socket _targetSocket = null;

        /// <summary>
        /// 已连接模块的Socket
        /// </summary>
        public Socket socketClient = null;

        /// <summary>
        /// 用户关闭了连接，客户端不再重连
        /// </summary>
        private bool closed = false;

        /// <summary>
        /// 收到应答
        /// </summary>
        private AutoResetEvent answerCome = new AutoResetEvent(false);

        /// <summary>
        /// 配置命令
        /// </summary>
        private byte[] ttl2etCMD;
        #endregion

        #region  TCP/UDP初始化

        /// <summary>
        /// TCP或者UDP
        /// </summary>
        TCPType tcpType = TCPType.TCPClient;

        /// <summary>
        /// Set this before tcpOpen. SendData and tcpClose read it on every call, so changing it
        /// while a connection is open sends and closes through a different path.
        /// </summary>
        public TCPType _tcpType
        {
            get { return tcpType; }
            set { tcpType = value; }
        }

        /// <summary>
        /// Leaves the target and the ports at their field defaults and does not call GetIp.
        /// </summary>
        public TCPSocket()
        {
        }

        /// <summary>
        /// The target address is set to the limited broadcast address, and the target port stays 0
        /// until _targetPort is set.
        /// </summary>
        public TCPSocket(TCPType tcp, int localPort)
        {
            tcpType = tcp;
            targetIp = "255.255.255.255";
            localProt = localPort;
            GetIp();
        }

        public TCPSocket(TCPType tcp, string tIP, int tPort, int lProt)
        {
            tcpType = tcp;
            targetIp = tIP;
            targetPort = tPort;
            localProt = lProt;
            GetIp();
        }

        /// <summary>
        /// Tcp打开
        /// </summary>
        /// <returns></returns>
        public bool tcpOpen()
        {
            // Clearing closed lets a client that was closed before reconnect again after this
            // open.
            bool ret;
            closed = false;
            switch (this.tcpType)
            {
                case TCPType.TCPServer:
                    ret = OpenServer();
                    break;
                case TCPType.TCPClient:
                    // Three connect attempts with a 1 second pause before the second and third, so
                    // a dead server makes this return false after about 2 seconds plus the connect
                    // timeouts. The receive thread is started only after a successful connect.
                    ret = ConnServer(3);
                    if (ret)
                    {
                        ReceiveData = new Thread(TcpClientReceiveDataThread);
                        ReceiveData.IsBackground = true;
                        ReceiveData.Start();
                    }
                    break;
                case TCPType.UDP:
                    ret = UdpOpen();
                    break;
                default:
                    // Every TCPType value other than the three above opens a multicast UDP socket.
                    ret = UdpGroupOpen();
                    break;
            }
            // The UDP openers have already set the state to true before starting their threads, so
            // this repeated true raises no second event.
            this._connState = ret;
            return ret;
        }

        /// <summary>
        /// In server mode the buffer goes to every connected client, in client mode to the target
        /// socket, and in both UDP modes to targetIp:targetPort. For a multicast socket that is the
        /// group address.
        /// </summary>
        public bool SendData(byte[] buffer)
        {
            bool ret;
            if (this.tcpType == TCPType.TCPServer)
            {
                ret = TcpServerSendData(buffer);
            }
            else if (this.tcpType == TCPType.TCPClient)
            {
                ret = tcpClientSendData(buffer);
            }
            else
            {
                ret = UdpSend(buffer);
            }
            // The full buffer length is counted only when the path reports success; the server
            // path succeeds if at least one client took the data. A null buffer makes every path
            // return false, so the Length read below is never reached for it.
            if (ret)
            {
                this._tcpSendSum += buffer.Length;
            }
            return ret;
        }

        /// <summary>
        /// Uses a throwaway UdpClient, released by the using block, to send to testIp at targetPort
        /// whatever the current mode is; an unparsable testIp or a send error returns false.
        /// </summary>
        public bool TestSendData(byte[] buffer)
        {
            try
            {
                using (UdpClient test = new UdpClient())
                {
                    test.Send(buffer, buffer.Length, new IPEndPoint(IPAddress.Parse(this.testIp), this.targetPort));
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 发送一帧命令，等待模块应答或超时；没有打开的连接时抛出异常
        /// </summary>
        public void sendCMDTCP(byte[] buffer)
        {
            // Checked first so that a call made while disconnected fails loudly instead of waiting
            // out the timeout.
            if (this._connState == false)
            {
                throw new InvalidOperationException("网络未连接");
            }
            // Reset before sending, so a Set left over from earlier incoming data cannot end the
            // wait at once.
            answerCome.Reset();
            // The send result is not checked; a failed send just waits the full second and
            // returns.
            SendData(buffer);
            //应答可能分几块到达：第一块最多等1秒，之后等到50毫秒内没有新数据
            if (answerCome.WaitOne(1000))
            {
                // Every arriving chunk sets the event again and extends the wait. Example: an
                // answer in three chunks 20 ms apart returns about 50 ms after the third chunk.
                while (answerCome.WaitOne(50)) { }
            }
        }

        /// <summary>
        /// 生成一条模块配置命令
        /// </summary>
        public void TTL2ET(string item, string value)
        {
            // Only builds and stores the frame; TTL2ET_SendByte sends the last frame built.
            // Example: item "BAUD" and value "9600" give the ASCII bytes of "TTL2ET+BAUD=9600"
            // followed by CR LF.
            ttl2etCMD = Encoding.ASCII.GetBytes("TTL2ET+" + item + "=" + value + "\r\n");
        }

        /// <summary>
        /// 向模块发送配置命令并等待应答：0 接受，1 拒绝，2 无应答
        /// </summary>
        public int TTL2ET_SendByte()
        {
            StringBuilder answer = new StringBuilder();
            // The handler runs on a receive thread while the polling loop below reads the builder,
            // so both sides lock on it.
            manageTcpCMD take = (data) => { lock (answer) { answer.Append(Encoding.ASCII.GetString(data)); } };
            // Subscribed before sending so that an answer arriving right after the send is not
            // missed.
            this.minetTcpCMD += take;
            try
            {
                // Sends straight through socketClient rather than SendData, so the send total is
                // not updated. socketClient is the connected socket in client mode and the most
                // recently accepted peer in server mode. A null socket or a send error is
                // swallowed and ends as "no answer".
                socketClient.Send(ttl2etCMD);
                //最多等2秒，直到收到一行应答
                for (int i = 0; i < 200; i++)
                {
                    lock (answer)
                    {
                        if (answer.ToString().Contains("\n"))
                            break;
                    }
                    Thread.Sleep(10);
                }
            }
            catch (Exception)
            {
            }
            // Unsubscribed so that later traffic is not appended after the result has been
            // decided.
            this.minetTcpCMD -= take;
            string ret = answer.ToString();
            // Decided by prefix only. Text starting with "OK" gives 0 and text starting with
            // "ERROR" gives 1; anything else, including nothing received, gives 2.
            if (ret.StartsWith("OK"))
            {
                return 0;
            }
            return ret.StartsWith("ERROR") ? 1 : 2;
        }

        /// <summary>
        /// 保存收到的数据：从累计总数处起按顺序写入bufferRece，并随到随发；调用者随后累加总数
        /// </summary>
        private void StoreRece(byte[] data, int length)
        {
            // The start offset is read before the caller adds length, and each byte wraps modulo
            // the ring size. Example: ring 1024, total 1000 and 50 bytes put the first 24 bytes at
            // 1000..1023 and the other 26 at 0..25.
            long start = this._tcpReceiveSum;
            for (int i = 0; i < length; i++)
            {
                this.bufferRece[(start + i) % this.bufferRece.Length] = data[i];
            }
            if (this.minetTcpCMD != null)
            {
                // Handlers get a trimmed copy, so the fixed-size read buffer of the client thread
                // can be reused for the next receive.
                this.minetTcpCMD(data.Take(length).ToArray());
            }
            // Wakes sendCMDTCP, which waits on this event for the first answer chunk and for each
            // later one.
            answerCome.Set();
        }

        #endregion

        #region TCP服务器
        /// <summary>
        /// 监听连接线程
        /// </summary>
        public bool OpenServer()
        {
            // Listens on all interfaces at localProt with a backlog of 50. A bind failure, such as
            // the port already being in use, returns false and starts no watcher thread.
            try
            {
                _localSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                _localSocket.Bind(new IPEndPoint(IPAddress.Any, this.localProt));
                _localSocket.Listen(50);
            }
            catch (Exception)
            {
                return false;
            }
            Thread watch = new Thread(WatchConnecting);
            watch.IsBackground = true;
            watch.Start();
            return true;
        }

        /// <summary>
        /// 监听连接线程
        /// </summary>
        public void WatchConnecting()
        {
            //如果Socket连接显示接收数据
            while (true)
            {
                try
                {
                    _localSocket.Listen(50);
                    // Accept blocks until a client arrives. Closing _localSocket in closeTcpServer
                    // makes it throw, and that ends this thread through the catch below.
                    socketClient = _localSocket.Accept();
                }
                catch (Exception)
                {
                    //服务器已关闭
                    return;
                }
                // Raised before _currentIP and _currentPort are updated, so a handler that reads
                // them during this event sees the previous peer.
                OnTcpServerConnrct(EventArgs.Empty);
                this._currentIP = ((IPEndPoint)socketClient.RemoteEndPoint).Address.ToString();
                this._currentPort = ((IPEndPoint)socketClient.RemoteEndPoint).Port;
                Thread recv = new Thread(Recv);
                // The key is "address:port" of the remote end, so two connections from the same
                // host still get different keys.
                string _id = ((IPEndPoint)socketClient.RemoteEndPoint).Address.ToString() + ":" + ((IPEndPoint)socketClient.RemoteEndPoint).Port;
                // Recv finds its socket through Thread.CurrentThread.Name, so the name has to be
                // set before the thread starts.
                recv.Name = _id;
                recv.IsBackground = true;
                //保存连接到字典
                clientConnectionItems[_id] = socketClient;
                // The socket is also passed as the thread argument so that Recv can close it after
                // the entry has left the dictionary.
                recv.Start(socketClient);
                // In server mode the state is already true once listening, so this assignment
                // raises an event only if the state had dropped meanwhile.
                this._connState = true;//连接了Server
            }
        }

        /// <summary>
        /// 接收工程方法  
        /// </summary>  
        public void Recv(object socketclientpara)
        {
            // Kept for the final Close; the TryGetValue below overwrites the local variable with
            // the dictionary entry on each pass.
            Socket socketServer = socketclientpara as Socket;

            // The loop ends when the client is taken out of the dictionary: on a dropped link or a
            // closed server.
            while (clientConnectionItems.ContainsKey(Thread.CurrentThread.Name))
            {
                // A new chunk array is made for every read, sized to the current ring length.
                byte[] ch = new byte[this.bufferRece.Length];
                if (clientConnectionItems.ContainsKey(Thread.CurrentThread.Name))
                {
                    try
                    {
                        if ((clientConnectionItems.TryGetValue(Thread.CurrentThread.Name, out socketServer)))
                        {
                            // Blocks until data arrives. A return of 0 means the peer closed its
                            // end, and that removes the entry so the loop ends.
                            var receivelength = socketServer.Receive(ch);
                            if (receivelength > 0)
                            {
                                // The running total is updated after the copy, so whoever sees
                                // the new total finds the bytes in the buffer.
                                //各客户端的接收线程共用缓冲区和总数
                                lock (this.bufferRece)
                                {
                                    StoreRece(ch, receivelength);
                                    this._tcpReceiveSum += receivelength;
                                }
                                // Raised outside the lock so that a slow handler does not hold up
                                // the other client threads that write to the ring.
                                OnBufferReceChange(EventArgs.Empty);
                            }
                            else
                            {
                                clientConnectionItems.TryRemove(Thread.CurrentThread.Name, out socketServer);
                            }
                        }
                    }
                    catch
                    {
                        //断开连接
                        clientConnectionItems.TryRemove(Thread.CurrentThread.Name, out socketServer);
                    }
                }
                // A 5 ms pause between reads; closeTcpServer clearing the dictionary is noticed at
                // the next loop check.
                Thread.Sleep(5);
            }
            //连接已断开或服务器已关闭：释放这个连接
            (socketclientpara as Socket).Close();
        }

        /// <summary>
        /// 监听连接线程
        /// </summary>
        public bool TcpServerSendData(byte[] buffer)
        {
            // Sends to a snapshot, so connections added or removed during the loop do not disturb
            // it. A failed client stays in the dictionary until its own Recv thread removes it;
            // with no clients the result is false.
            bool ret = false;
            foreach (Socket client in clientConnectionItems.Values.ToArray())
            {
                try
                {
                    client.Send(buffer);
                    ret = true;
                }
                catch (Exception)
                {
                }
            }
            return ret;
        }
        #endregion

        #region 无限连接直到连上服务器为止
        /// <summary>
        /// 无限连接直到连上服务器为止；tries限定尝试次数，用户关闭连接时停止
        /// </summary>
        private bool ConnServer(int tries = int.MaxValue)
        {
            // With the default argument the loop is bounded only by closeTcpClent setting closed,
            // which stops it at the next check.
            for (int i = 0; i < tries && !closed; i++)
            {
                // An existing live socket counts as success without opening a new one; the client
                // thread nulls the field first so that a dead socket is not returned here.
                if (this._targetSocket != null && this._targetSocket.Connected)
                {
                    return true;
                }
                // No pause before the first attempt, so n tries include n-1 one-second pauses.
                if (i > 0)
                {
                    Thread.Sleep(1000);
                }
                try
                {
                    Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    // Blocks until connected or refused. An unparsable targetIp throws inside the
                    // try and counts as one failed attempt.
                    socket.Connect(IPAddress.Parse(this.targetIp), this.targetPort);
                    this._currentIP = ((IPEndPoint)socket.RemoteEndPoint).Address.ToString();
                    this._currentPort = ((IPEndPoint)socket.RemoteEndPoint).Port;
                    this._targetSocket = socket;
                    // Both fields hold the same socket, so TTL2ET_SendByte, which uses
                    // socketClient, also works in client mode.
                    this.socketClient = socket;
                    return true;
                }
                catch (Exception)
                {
                }
            }
            return false;
        }
        #endregion

        #region TCP客户端接收数据线程
        /// <summary>
        /// TCP客户端接收数据线程
        /// </summary>
        private void TcpClientReceiveDataThread()
        {
            // Allocated once and reused; StoreRece copies out what it needs before the next read
            // overwrites it.
            byte[] ch = new byte[this.bufferRece.Length];
            try //为了怕连接中断remotepoint拿不到 加入一个try。。
            {
                // The loop runs while a target socket exists, and closeTcpClent nulls the field to
                // stop it.
                while (this._targetSocket != null)
                {
                    OnTcpStateChange(EventArgs.Empty);

                    // Waits in 1 second steps for as long as the field is null; when the socket is
                    // present it leaves at once.
                    while (true)
                    {
                        if (this._targetSocket != null)
                        {
                            break;
                        }
                        Thread.Sleep(1000);
                    }

                    // Throws when closeTcpClent closes the socket or the link fails; both cases
                    // end up in the catch below.
                    int receivelength = this._targetSocket.Receive(ch);
                    if (receivelength > 0)
                    {
                        StoreRece(ch, receivelength);
                        this._tcpReceiveSum = this._tcpReceiveSum + receivelength;
                        OnBufferReceChange(EventArgs.Empty);
                    }
                    else
                    {
                        //服务器断开
                        throw new SocketException((int)SocketError.ConnectionReset);
                    }
                    Thread.Sleep(5);
                }
            }
            catch (Exception)
            {
                // A close made through closeTcpClent ends the thread here without reconnecting.
                if (closed)
                {
                    return;
                }
                this._targetSocket = null;
                // The connection state is set from the result of ConnServer, which returns once
                // reconnected or closed by the user. Because the setter only raises
                // ConnStateChange when the value changes, a repeated false raises nothing.
                this._connState = ConnServer();
                // A new thread is started even when ConnServer returned false because of a close.
                // That thread finds _targetSocket null, skips its loop and ends at once.
                ReceiveData = new Thread(TcpClientReceiveDataThread);
                ReceiveData.IsBackground = true;    //当你将线程IsBackgroud = false ,这样的话退出程序， 有可能线程还在后台运行，退不出去。
                ReceiveData.Start();

                // Raised from the old thread after the new reader is already running; the old
                // thread then ends.
                OnTcpClientReconnect(EventArgs.Empty);
                OnTcpStateChange(EventArgs.Empty);
            }
        }
        #endregion

        #region TCP客户端发送数据
        /// <summary>
        /// TCP客户端发送数据
        /// </summary>
        private bool tcpClientSendData(byte[] buffer)
        {
            try
            {
                // Before a connect or after a close the field is null, and the exception that
                // follows is caught and reported as false.
                this._targetSocket.Send(buffer);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region UDP打开
        /// <summary>
        /// UDP打开
        /// </summary>
        public bool UdpOpen()
        {
            try
            {
                // Binds all interfaces at localProt; a bind failure returns false and starts no
                // thread.
                udp = new UdpClient(new IPEndPoint(IPAddress.Any, this.localProt));
            }
            catch (Exception)
            {
                return false;
            }
            // Set before the thread starts because UdpReceThread returns at once on a false state;
            // tcpOpen sets the state only after this method returns.
            this._connState = true;
            ReceiveData = new Thread(UdpReceThread);
            ReceiveData.IsBackground = true;
            ReceiveData.Start();
            return true;
        }
        #endregion

        #region UDP组播打开

        /// <summary>
        /// Used by SendData for both UDP modes. Calling it before a UDP open, with udp still null,
        /// returns false.
        /// </summary>
        public bool UdpSend(byte[] buffer)
        {
            try
            {
                udp.Send(buffer, buffer.Length, new IPEndPoint(IPAddress.Parse(this.targetIp), this.targetPort));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Replies to the sender of the latest datagram (_currentIP and _currentPort) instead of
        /// the configured target.
        /// </summary>
        public bool UdpSendTargetIP(byte[] buffer)
        {
            try
            {
                udp.Send(buffer, buffer.Length, new IPEndPoint(IPAddress.Parse(this._currentIP), this._currentPort));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region UDP接收数据线程
        /// <summary>
        /// 接收数据线程
        /// </summary>
        public void UdpReceThread()
        {
            // Ends when the state turns false, and also when UdpCLose closes the client, which
            // makes Receive throw.
            while (true)
            {
                if (this._connState == false)
                {
                    return;
                }

                // Receive replaces this endpoint with the real sender; the initial value does not
                // filter which senders are accepted.
                IPEndPoint Remote = new IPEndPoint(IPAddress.Parse(this._targetIP), this._targetPort);
                byte[] Buffer;
                try
                {
                    Buffer = udp.Receive(ref Remote);
                }
                catch (Exception)
                {
                    //UDP已关闭
                    return;
                }
                if ((null != Buffer) && (Buffer.Length > 0))
                {
                    // Recorded so that UdpSendTargetIP can answer this sender.
                    this._currentIP = Remote.Address.ToString();
                    this._currentPort = Remote.Port;
                    StoreRece(Buffer, Buffer.Length);
                    this._tcpReceiveSum = this._tcpReceiveSum + Buffer.Length;
                    OnBufferReceChange(EventArgs.Empty);
                }
                Thread.Sleep(5);
            }
        }
        #endregion

        #region TCP关闭
        /// <summary>
        /// Tcp关闭

        /// </summary>
        public void tcpClose()
        {
            // Dispatches the same way as SendData, so both UDP modes close through UdpCLose.
            if (this.tcpType == TCPType.TCPServer)
            {
                this.closeTcpServer();
            }
            else if (this.tcpType == TCPType.TCPClient)
            {
                this.closeTcpClent();
            }
            else
            {
                this.UdpCLose();
            }
        }

        /// <summary>
        /// 关闭Server的连接
        /// </summary>
        private void closeTcpServer()
        {
            // The state is dropped first. Closing the listener ends WatchConnecting, and closing
            // each client makes its Recv thread fail, remove nothing and exit once the dictionary
            // is cleared.
            this._connState = false;
            if (_localSocket != null)
            {
                _localSocket.Close();
            }
            foreach (Socket client in clientConnectionItems.Values.ToArray())
            {
                client.Close();
            }
            clientConnectionItems.Clear();
        }

        /// <summary>
        /// 关闭Client的连接
        /// </summary>
        private void closeTcpClent()
        {
            // Set first so that the receive thread, woken by the close below, returns instead of
            // reconnecting, and a ConnServer loop still running stops at its next check.
            closed = true;
            this._connState = false;
            Socket socket = this._targetSocket;
            // Nulled before Close so that the receive loop and the connected check in ConnServer
            // both see no socket.
            this._targetSocket = null;
            if (socket != null)
            {
                socket.Close();
            }
        }

        /// <summary>
        /// 关闭UDP的连接
        /// </summary>
        private void UdpCLose()
        {
            // Closing the client makes the blocked Receive throw, and that ends both UDP receive
            // threads; the multicast thread ignores the state and ends only through that
            // exception.
            this._connState = false;
            if (this.udp != null)
            {
                this.udp.Close();
            }
        }
        #endregion

        #region UDP组播打开
        /// <summary>
        ///UDP组播打开
        /// </summary>
        public bool UdpGroupOpen()
        {
            try
            {
                udp = new UdpClient();
                // Address reuse must be set before Bind so that the port can be shared with other
                // sockets bound to it.
                udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                udp.Client.Bind(new IPEndPoint(IPAddress.Any, this.localProt));
                // targetIp is used as the group address here. An exception in any of these steps
                // returns false with no thread started.
                udp.JoinMulticastGroup(IPAddress.Parse(this.targetIp));
            }
            catch (Exception)
            {
                return false;
            }
            // Set before the thread starts, as in UdpOpen, so that state handlers fire before any
            // data event.
            this._connState = true;
            ReceiveData = new Thread(UdpGroupReceThread);
            ReceiveData.IsBackground = true;
            ReceiveData.Start();
            return true;
        }
        #endregion

        #region UDP组播接收数据线程
        /// <summary>
        /// 接收数据线程
        /// </summary>
        public void UdpGroupReceThread()
        {
            while (true)
            {
                // Any sender is accepted; Receive fills in the real source.
                IPEndPoint Remote = new IPEndPoint(IPAddress.Any, 0);
                byte[] Buffer;
                try
                {
                    Buffer = udp.Receive(ref Remote);
                }
                catch (Exception)
                {
                    //UDP已关闭
                    return;
                }
                if ((null != Buffer) && (Buffer.Length > 0))
                {
                    this._currentIP = Remote.Address.ToString();
                    this._currentPort = Remote.Port;
                    StoreRece(Buffer, Buffer.Length);
                    this._tcpReceiveSum = this._tcpReceiveSum + Buffer.Length;
                    OnBufferReceChange(EventArgs.Empty);
                }
                Thread.Sleep(5);
            }
        }
        #endregion

        #region 计时器事件
        /// <summary>
        /// Adds the length of caclyBuffer to the send total on each tick without sending anything;
        /// with the default 1024-byte array each tick adds 1024.
        /// </summary>
        private void TcpTest_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            byte[] Buffer = caclyBuffer;//动态计算出来的数目
            if ((null != Buffer) && (Buffer.Length > 0))
            {
                this._tcpSendSum = this._tcpSendSum + Buffer.Length;
            }
        }
        #endregion

        /// <summary>
        /// Static and shared by every instance; each GetIp call clears and refills it, so
        /// constructing another instance replaces its entries.
        /// </summary>
        public static List<NetInfo> netInfoList = new List<NetInfo>();

        /// <summary>
        /// Left pointing at the entry matched last by GetIp, and unchanged when nothing matches.
        /// </summary>
        public static NetInfo currentNetInfo;

        /// <summary>
        /// 获取Ip
        /// </summary>
        public void GetIp()
        {
            // NameLen serves as both the name buffer capacity and the number of adapter indices
            // probed (0..127).
            const int NameLen = 128;
            const int DataLenth = 256;
            TCPSocket.netInfoList.Clear();

            try
            {
                for (int nDeviceIndex = 0; nDeviceIndex < NameLen; nDeviceIndex++)
                {
                    StringBuilder nameBuffer = new StringBuilder(NameLen);

#pragma warning disable
                    // nameBuffer is filled for each index, and an index that yields a non-empty
                    // name adds an entry whose netIp is empty.
                    uiProxy.WidiUiGetNICDesc(nDeviceIndex, nameBuffer);
#pragma warning restore

                    StringBuilder dataBuffer = new StringBuilder();
                    dataBuffer.Capacity = DataLenth;

                    if (!string.IsNullOrEmpty(nameBuffer.ToString()))
                    {
                        netInfoList.Add(new NetInfo { netName = nameBuffer.ToString(), netIp = "" });
                        Logger.Log("nCnt .............." + nDeviceIndex + "..nameBuffer.ToString()............" + nameBuffer.ToString());
                    }
                }
                // Each IPv4 address is paired with the first entry whose netIp is a prefix of it.
                // A later address overwrites currentIP and currentNetInfo, so the last matching
                // address wins.
                foreach (IPAddress _IPAddress in Dns.GetHostAddresses(Dns.GetHostName()))
                {
                    if(_IPAddress.AddressFamily == AddressFamily.InterNetwork)
                    {
                        foreach (var nic in netInfoList)
                        {
                            if (_IPAddress.ToString().StartsWith(nic.netIp))
                            {
                                nic.ipAddr = _IPAddress;
                                this.currentIP = _IPAddress.ToString();
                                currentNetInfo = nic;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
    }

    /// <summary>
    /// A plain holder for one adapter entry: its name, a netIp prefix used for matching, and the
    /// IPv4 address assigned by GetIp.
    /// </summary>
    public class NetInfo
    {
        string _netName = "";
        string _netIp = "";
        IPAddress _ipAddr;

        public string netName
        {
            get { return _netName; }
            set
            {
                _netName = value;
            }
        }
        public string netIp
        {
            get { return _netIp; }
            set
            {
                _netIp = value;
            }
        }
        public IPAddress ipAddr
        {
            get { return _ipAddr; }
            set
            {
                _ipAddr = value;
            }
        }

        /// <summary>
        /// Shows the name and the netIp prefix only; ipAddr is not included.
        /// </summary>
        public override string ToString()
        {
            return "Net: " + _netName + " Ip: " + _netIp;
        }
    }
}
