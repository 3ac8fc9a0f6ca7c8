/*
 * Tests SerialPortClass and ScanningSerialPort over virtual cables: the program opens the cable's
 * /dev end, and the test plays the module through FarEnd on the /tmp end. SerialPortClass.Port is
 * static, so each test closes it before it ends. StartScanner gives the scanner a bare form and
 * combo box, with an entry chosen before its monitor starts. The two scanner tests that remove
 * every cable or unplug a port run their steps inside Alone, in a child mono process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TTL2ETHTest.Tests
{
    public class SerialTests
    {
        private static SerialPortClass Open(Cable cable)
        {
            // 9600 baud, 8 data bits, no parity, one stop bit, the same for every cable in this
            // file.
            SerialPortClass com = new SerialPortClass { _comName = cable.ProgramEnd, _baudRate = 9600, _dataBit = 8, _parity = Parity.None, _stopBits = StopBits.One };
            Assert.True(com.OpenSerial());
            return com;
        }

        /// <summary>A window with the port list, the given entry chosen, and its scanner started.</summary>
        private static ScanningSerialPort StartScanner(string chosen, out Form form, out ComboBox cmb)
        {
            form = new Form();
            cmb = new ComboBox();
            form.Controls.Add(cmb);
            form.Show();
            // The scanner gets the form and box before the chosen text is set;
            // monitorSerialPortChange then starts the rounds that list ports and open the chosen
            // one.
            ScanningSerialPort scanner = new ScanningSerialPort(form, cmb);
            cmb.Text = chosen;
            scanner.monitorSerialPortChange();
            return scanner;
        }

        private static string ReadFar(FileStream far, int count)
        {
            // reads of at least the stream's buffer size go straight to the pty: a buffered read
            // would be written back by the next Write
            List<byte> got = new List<byte>();
            byte[] b = new byte[4096];
            // Loops until count bytes have arrived, since one Read may return fewer; extra bytes
            // that arrive in the same read are kept.
            while (got.Count < count)
                got.AddRange(b.Take(far.Read(b, 0, b.Length)));
            return Encoding.ASCII.GetString(got.ToArray());
        }

        [Fact]
        public void OpensSendsReceivesClosesAndOpensAgainOverTheCable()
        {
            Cable cable = new Cable();
            using (FileStream far = cable.FarEnd())
            {
                // Two rounds on the same cable show that the port opens again after CloseSerial.
                for (int round = 0; round < 2; round++)
                {
                    SerialPortClass com = Open(cable);
                    try
                    {
                        com.isTest = true;
                        List<byte> received = new List<byte>();
                        // Gathers the block in _ComReceData each time BufferReceChange fires; the
                        // lock guards the list against the test thread's reads.
                        com.BufferReceChange += (s, e) => { lock (received) received.AddRange(com._ComReceData); };

                        Assert.True(com.SendData(Encoding.ASCII.GetBytes("to module")));
                        Assert.Equal("to module", ReadFar(far, 9));

                        far.Write(new byte[] { 0x0A, 0x0B, 0xFF }, 0, 3);
                        far.Flush();
                        Assert.True(Ui.Until(() => { lock (received) return received.Count == 3; }));
                        // receStr shows each received byte as two hex digits and a space: 0x0A,
                        // 0x0B, 0xFF give "0A 0B FF ".
                        Assert.Equal("0A 0B FF ", com.receStr);
                    }
                    finally
                    {
                        com.CloseSerial();
                    }
                    // Port is static, so its IsOpen shows whether this instance's close took
                    // effect.
                    Assert.False(SerialPortClass.Port.IsOpen);
                }
            }
        }

        [Fact]
        public void HookGetsEveryBlockAndCommandWaitsForTheAnswer()
        {
            Cable cable = new Cable();
            SerialPortClass com = Open(cable);
            List<byte> hooked = new List<byte>();
            // The hook collects every block it is handed, locked because the test reads the list
            // after the call.
            com.setRecHook(data => { lock (hooked) hooked.AddRange(data); });
            try
            {
                using (FileStream far = cable.FarEnd())
                {
                    // Plays the module: reads the 3-byte command, waits 300 ms, then answers in
                    // two writes 20 ms apart.
                    Thread module = new Thread(() =>
                    {
                        ReadFar(far, 3);
                        Thread.Sleep(300);
                        far.Write(new byte[] { 1, 2 }, 0, 2);
                        far.Flush();
                        Thread.Sleep(20);
                        far.Write(new byte[] { 3 }, 0, 1);
                        far.Flush();
                    });
                    module.Start();
                    com.sendCMDSerial(new byte[] { 0xA5, 0, 0 });
                    // Checked at once, with no wait, so it holds only if sendCMDSerial returned
                    // after both answer blocks reached the hook.
                    lock (hooked) Assert.Equal(new byte[] { 1, 2, 3 }, hooked);
                    module.Join();
                }
            }
            finally
            {
                com.CloseSerial();
            }
        }

        [Fact]
        public void ScannerListsTheCableAndLeavesTheOpenPortAlone()
        {
            Cable cable = new Cable();
            SerialPortClass com = Open(cable);
            com.isTest = true;
            List<byte> received = new List<byte>();
            com.BufferReceChange += (s, e) => { lock (received) received.AddRange(com._ComReceData); };
            Form form;
            ComboBox cmb;
            // The chosen entry names the cable's end, so the open port is the one the scanner
            // should leave alone.
            ScanningSerialPort scanner = StartScanner("A: " + cable.ProgramEnd + " - Serial Port (" + cable.ProgramEnd + ")", out form, out cmb);
            try
            {
                Assert.True(Ui.Until(() => cmb.Items.Count > 0));
                string[] items = cmb.Items.Cast<string>().ToArray();
                Assert.Contains(items, i => i.EndsWith("Serial Port (" + cable.ProgramEnd + ")"));
                // Only the cable's pseudo-terminal is expected in the list, none of the /dev/ttyS
                // devices.
                Assert.DoesNotContain(items, i => i.Contains("/dev/ttyS"));

                // a scan round (3 s) leaves the open port as it is: the same stream, still receiving
                Stream stream = SerialPortClass.Port.BaseStream;
                // Until with a condition that never holds just pumps messages for 3.5 s, longer
                // than one round.
                Ui.Until(() => false, 3500);
                Assert.Same(stream, SerialPortClass.Port.BaseStream);
                using (FileStream far = cable.FarEnd())
                {
                    // One byte from the far end must still reach the port that stayed open.
                    far.WriteByte(7);
                    far.Flush();
                }
                Assert.True(Ui.Until(() => { lock (received) return received.Count == 1; }));
                Assert.True(SerialPortClass.Port.IsOpen);
            }
            finally
            {
                // Stops the scanner's thread first, then closes the port and the window.
                scanner.MonitorCom.Abort();
                com.CloseSerial();
                form.Close();
            }
        }

        [Fact]
        public void ScannerWaitsOutNoPortsAndAPortThatWillNotOpen()
        {
            Alone.Run(NoPortsThenOneThatWillNotOpen);
        }

        private static void NoPortsThenOneThatWillNotOpen()
        {
            // stops the test host's cables, then its own: no port is left
            new Cable().Unplug();
            // Cable ends are numbered from /dev/ttyUSB71, so no cable ever takes this name.
            const string bad = "/dev/ttyUSB70";
            Form form;
            ComboBox cmb;
            // Nothing is chosen; the 500 ms wait lets the first rounds run with no ports at all.
            ScanningSerialPort scanner = StartScanner("", out form, out cmb);
            try
            {
                Func<string, bool> listed = port => cmb.Items.Cast<string>().Any(i => i.Contains(port));
                Ui.Until(() => false, 500);
                // a port listed that is no serial line: chosen as the first, it fails to open, in each round
                File.WriteAllText("/tmp/ttl2eth-test-notatty", "");
                // A symlink under /dev to a regular file appears in the list but is no serial
                // line.
                System.Diagnostics.Process.Start("ln", "-sf /tmp/ttl2eth-test-notatty " + bad).WaitForExit();
                Assert.True(Ui.Until(() => listed(bad), 5000));
                Cable cable = new Cable();
                Assert.True(Ui.Until(() => listed(cable.ProgramEnd), 5000));
                // One more second lets a round try the chosen bad port; the port must still be
                // closed.
                Ui.Until(() => false, 1000);
                Assert.False(SerialPortClass.Port.IsOpen);

                // the scanner goes on: the port chosen next is opened in its next round
                cmb.Text = "Serial Port (" + cable.ProgramEnd + ")";
                Assert.True(Ui.Until(() => SerialPortClass.Port.IsOpen && SerialPortClass.Port.PortName == cable.ProgramEnd, 5000));
            }
            finally
            {
                scanner.MonitorCom.Abort();
                // No SerialPortClass instance exists here, so the static port is closed directly.
                SerialPortClass.Port.Close();
                // The symlink is removed even when an assertion failed.
                File.Delete(bad);
                form.Close();
            }
        }

        [Fact]
        public void ScannerFallsBackToTheFirstPortWhenTheOpenPortGoesAway()
        {
            Alone.Run(UnplugTheOpenPort);
        }

        private static void UnplugTheOpenPort()
        {
            Cable first = new Cable();
            // Two cables, so one port stays listed after the chosen one is unplugged.
            Cable second = new Cable();
            SerialPortClass com = Open(second);
            Form form;
            ComboBox cmb;
            ScanningSerialPort scanner = StartScanner("B: " + second.ProgramEnd + " - Serial Port (" + second.ProgramEnd + ")", out form, out cmb);
            try
            {
                Func<string, bool> listed = port => cmb.Items.Cast<string>().Any(i => i.Contains(port));
                Assert.True(Ui.Until(() => listed(second.ProgramEnd)));
                // Unplug sends SIGINT to socat and waits for it to exit, so the second end is gone
                // when this returns.
                second.Unplug();

                // within a scan round (3 s) the gone port leaves the list, and the first one listed is chosen and opened
                Assert.True(Ui.Until(() => !listed(second.ProgramEnd), 5000));
                Assert.True(listed(first.ProgramEnd));
                // The chosen text must become the first entry, and the open port's name must be
                // the one the scanner extracts from that text.
                Assert.True(Ui.Until(() => cmb.Text == (string)cmb.Items[0] && SerialPortClass.Port.IsOpen
                    && SerialPortClass.Port.PortName == scanner.proceGetOpenSerialPortName(cmb.Text)));
            }
            finally
            {
                scanner.MonitorCom.Abort();
                com.CloseSerial();
                form.Close();
            }
        }
    }
}
