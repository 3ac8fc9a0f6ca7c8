/*
 * Exercises TCPSocket directly in each of its modes (TCP server, TCP client, UDP, UDP group)
 * against plain .NET sockets on loopback. Received snapshots the running byte total
 * _tcpReceiveSum, runs the peer's send, waits for the total to grow, and reads the new bytes out
 * of _tcpReceData as a 1024-byte ring indexed by total modulo 1024. Most tests run two rounds on
 * one port, which shows that a closed socket lets the next open take that port again. The last
 * test drives NetConfigForm over a server link to a Module.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using TTL2ETHModule;
using Xunit;

namespace TTL2ETHTest.Tests
{
    public class NetworkTests
    {
        private static byte[] Bytes(string s) { return Encoding.ASCII.GetBytes(s); }

        /// <summary>Opens the link, waits for what the peer sends, then closes it.</summary>
        private static string Received(TCPSocket tcp, Action peerSends)
        {
            long before = tcp._tcpReceiveSum;
            peerSends();
            Assert.True(Ui.Until(() => tcp._tcpReceiveSum > before), "nothing received");
            // Worked example: with before at 1020 and 9 new bytes, indexes 1020 to 1023 and then 0
            // to 4 are read, so the text comes out in order across the wrap; this holds only while
            // fewer than 1024 bytes arrive between snapshot and read.
            int n = (int)(tcp._tcpReceiveSum - before);
            return Encoding.ASCII.GetString(Enumerable.Range(0, n).Select(i => tcp._tcpReceData[(before + i) % 1024]).ToArray());
        }

        private static string Read(Socket s)
        {
            byte[] b = new byte[100];
            // A 5 s timeout makes a missing reply throw instead of blocking the test forever.
            s.ReceiveTimeout = 5000;
            return Encoding.ASCII.GetString(b, 0, s.Receive(b));
        }

        [Fact]
        public void TcpServerTalksWithAClientClosesAndOpensAgain()
        {
            int port = Ui.FreePort();
            for (int round = 0; round < 2; round++)
            {
                // As used here, the server listens on the fourth value, port, and the third, a
                // remote port, is 0.
                TCPSocket tcp = new TCPSocket(TCPType.TCPServer, "127.0.0.1", 0, port);
                Assert.True(tcp.tcpOpen());
                TcpClient peer = new TcpClient("127.0.0.1", port);
                Assert.Equal("from peer", Received(tcp, () => peer.GetStream().Write(Bytes("from peer"), 0, 9)));
                Assert.True(tcp.SendData(Bytes("to peer")));
                Assert.Equal("to peer", Read(peer.Client));
                // _tcpSendSum counts the bytes sent: 7 for "to peer".
                Assert.Equal(7, tcp._tcpSendSum);
                // a client that stops sending is let go: the server closes its end of that link
                TcpClient done = new TcpClient("127.0.0.1", port);
                done.Client.ReceiveTimeout = 5000;
                done.Client.Shutdown(SocketShutdown.Send);
                Assert.Equal(0, done.Client.Receive(new byte[10]));
                done.Close();
                tcp.tcpClose();
                // After tcpClose the first peer also reads end of stream, and the next round binds
                // the same port again.
                Assert.Equal(0, peer.Client.Receive(new byte[10]));
                peer.Close();
            }
        }

        [Fact]
        public void TcpClientTalksWithAServerAndReportsNobodyListening()
        {
            int port = Ui.FreePort();
            // A client aimed at a port nothing listens on yet: tcpOpen fails and the connection
            // flag stays false.
            TCPSocket nobody = new TCPSocket(TCPType.TCPClient, "127.0.0.1", port, 0);
            Assert.False(nobody.tcpOpen());
            Assert.False(nobody._connState);

            // The listener takes that same port only now and serves both rounds.
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            for (int round = 0; round < 2; round++)
            {
                TCPSocket tcp = new TCPSocket(TCPType.TCPClient, "127.0.0.1", port, 0);
                Assert.True(tcp.tcpOpen());
                Socket peer = listener.AcceptSocket();
                Assert.Equal("hello", Received(tcp, () => peer.Send(Bytes("hello"))));
                Assert.True(tcp.SendData(Bytes("back")));
                Assert.Equal("back", Read(peer));
                tcp.tcpClose();
                // a close the user asked for is no dropped link: no new connection comes
                Assert.Equal(0, peer.Receive(new byte[10]));
                // Poll waits 1.5 s (1,500,000 µs) for a pending connection; false means the client
                // did not dial back after the close.
                Assert.False(listener.Server.Poll(1500000, SelectMode.SelectRead));
                peer.Close();
            }
            listener.Stop();
        }

        [Fact]
        public void UdpTalksWithAPeerAndAnswersTheLastSender()
        {
            UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            int peerPort = ((IPEndPoint)peer.Client.LocalEndPoint).Port;
            int port = Ui.FreePort();
            for (int round = 0; round < 2; round++)
            {
                // The third value is the peer's port, the target; the fourth, port, is the local
                // one the peer sends to.
                TCPSocket tcp = new TCPSocket(TCPType.UDP, "127.0.0.1", peerPort, port);
                Assert.True(tcp.tcpOpen());
                Assert.Equal("datagram", Received(tcp, () => peer.Send(Bytes("datagram"), 8, new IPEndPoint(IPAddress.Loopback, port))));
                Assert.True(tcp.SendData(Bytes("to target")));
                IPEndPoint from = null;
                Assert.Equal("to target", Encoding.ASCII.GetString(peer.Receive(ref from)));
                // The peer is both the configured target and the last sender here, so both sends
                // land on the same socket.
                Assert.True(tcp.UdpSendTargetIP(Bytes("to sender")));
                Assert.Equal("to sender", Encoding.ASCII.GetString(peer.Receive(ref from)));
                tcp.tcpClose();
                Assert.False(tcp._connState);
            }
        }

        [Fact]
        public void UdpGroupJoinsTheGroupSendsAndReceives()
        {
            IPAddress group = IPAddress.Parse("239.1.2.3");
            int port = Ui.FreePort();
            // ReuseAddress lets this peer bind a port that each round's group member also binds on
            // the same host.
            UdpClient peer = new UdpClient();
            peer.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            peer.Client.Bind(new IPEndPoint(IPAddress.Any, port));
            peer.JoinMulticastGroup(group);
            peer.Client.ReceiveTimeout = 5000;
            for (int round = 0; round < 2; round++)
            {
                // The group address as the remote end, with the same port for sending and
                // receiving.
                TCPSocket tcp = new TCPSocket(TCPType.UDPGroup, group.ToString(), port, port);
                Assert.True(tcp.tcpOpen());
                Assert.True(tcp.SendData(Bytes("to group")));
                IPEndPoint from = null;
                Assert.Equal("to group", Encoding.ASCII.GetString(peer.Receive(ref from)));
                // the group loops the member's own datagram back to it
                Assert.True(Ui.Until(() => tcp._tcpReceiveSum == 8));
                string got = Received(tcp, () => peer.Send(Bytes("from member"), 11, new IPEndPoint(group, port)));
                Assert.Contains("from member", got);
                // As a group member the peer also gets its own datagram back.
                Assert.Equal("from member", Encoding.ASCII.GetString(peer.Receive(ref from)));
                tcp.tcpClose();
            }
            peer.Close();
        }

        [Fact]
        public void ReceiveBufferHoldsTheBytesInOrderEndingAtTheTotal()
        {
            int port = Ui.FreePort();
            // Three 500-byte writes, each awaited until the total grows by exactly 500, give 1500
            // bytes in all, more than the 1024-byte ring holds.
            TCPSocket tcp = new TCPSocket(TCPType.TCPServer, "127.0.0.1", 0, port);
            byte[] events = null;
            // Keeps only the last block the minetTcpCMD event delivered.
            tcp.minetTcpCMD += data => events = data;
            Assert.True(tcp.tcpOpen());
            TcpClient peer = new TcpClient("127.0.0.1", port);
            byte[] sent = Enumerable.Range(0, 1500).Select(i => (byte)(i * 7)).ToArray();
            for (int at = 0; at < sent.Length; at += 500)
            {
                long before = tcp._tcpReceiveSum;
                peer.GetStream().Write(sent, at, 500);
                Assert.True(Ui.Until(() => tcp._tcpReceiveSum == before + 500));
            }
            Assert.Equal(1500, tcp._tcpReceiveSum);
            // The last 1024 bytes sent sit at their total modulo 1024: sent[476] at index 476 up
            // to sent[1023] at 1023, then sent[1024] wraps to index 0 and sent[1499] lands at 475.
            for (int i = 0; i < 1024; i++)
                Assert.Equal(sent[1500 - 1024 + i], tcp._tcpReceData[(1500 - 1024 + i) % 1024]);
            // The last event's block must begin at byte 1000, the start of the third write; its
            // length comes from the event itself.
            Assert.Equal(sent.Skip(1000).Take(events.Length), events);
            tcp.tcpClose();
            peer.Close();
        }

        [Fact]
        public void SettingCommandTakenOrRefusedByTheModuleThroughNetworkConfig()
        {
            int port = Ui.FreePort();
            TCPSocket tcp = new TCPSocket(TCPType.TCPServer, "127.0.0.1", 0, port);
            Assert.True(tcp.tcpOpen());
            Module module = new Module();
            // The Module connects in as client; socketClient turning non-null shows the server
            // accepted it.
            module.Connect("127.0.0.1", port);
            Assert.True(Ui.Until(() => tcp.socketClient != null));

            // Dialogs closes the message boxes NetConfigForm shows and keeps their text for
            // WaitMessage.
            using (Dialogs dialogs = new Dialogs())
            {
                NetConfigForm form = new NetConfigForm(tcp);
                form.Show();
                ComboBox ip = Ui.Get<ComboBox>(form, "cmb_Ipconfig");
                // The address list must start with the connected peer's address.
                Assert.Equal("127.0.0.1", ip.Items[0]);

                // A three-part address is refused: a failure message box appears, the form stays
                // open and the module gets no WAN IP.
                ip.Text = "1.2.3";
                Ui.Click(form, "btn_OK");
                Assert.True(dialogs.WaitMessage("配置失败"));
                Assert.True(form.Visible);
                Assert.Null(module.WanIP);

                // A full dotted address is accepted: the form disposes itself and the module
                // stores the value.
                ip.Text = "192.168.1.7";
                Ui.Click(form, "btn_OK");
                Assert.True(form.IsDisposed);
                Assert.Equal("192.168.1.7", module.WanIP);
            }
            tcp.tcpClose();
        }
    }
}
