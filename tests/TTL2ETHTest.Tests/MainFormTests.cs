/*
 * Drives the main window end to end against a simulated module. Each test gets a fresh virtual
 * cable, a Module on the cable's far end that listens on a free TCP port, and a shown MainForm
 * with the cable already chosen in its port box. Private helpers open the serial and network links
 * through the window's own buttons, close both by clicking the same buttons again, and close the
 * window while checking that its port-scanner thread ends. The tests check text carried both ways,
 * the dialogs the tool buttons open, and firmware updates over each link.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TTL2ETHModule;
using Xunit;

namespace TTL2ETHTest.Tests
{
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Field initializers run in this order for each test instance, so the cable exists before
        /// the constructor opens its far end on the module.
        /// </summary>
        private readonly Cable cable = new Cable();
        private readonly Module module = new Module();
        private readonly int port = Ui.FreePort();
        private readonly MainForm form = new MainForm();

        public MainFormTests()
        {
            // The module takes the cable's far end and listens on the free port; OpenNetwork later
            // points the window at that port as a TCP client.
            module.OpenSerial(cable.ModuleEnd);
            module.Listen(port);
            // chosen before the scanner's first round, which then opens it rather than the first port listed
            Get<ComboBox>("cmb_Port").Text = "Serial Port (" + cable.ProgramEnd + ")";
            form.Show();
        }

        public void Dispose()
        {
            // a failed test leaves no scanner behind to take the shared port from the next
            if (!form.IsDisposed) form.Close();
        }

        /// <summary>
        /// Reads one of the window's control fields by name through Ui.Get, which searches up the
        /// type hierarchy.
        /// </summary>
        private T Get<T>(string name) { return Ui.Get<T>(form, name); }

        private void OpenSerial()
        {
            ComboBox ports = Get<ComboBox>("cmb_Port");
            // the scanner's round lists the ports and opens the one chosen in the box
            Assert.True(Ui.Until(() => SerialPortClass.Port.IsOpen && SerialPortClass.Port.PortName == cable.ProgramEnd));
            Assert.Contains(ports.Items.Cast<string>(), i => i.Contains(cable.ProgramEnd));
            Assert.Contains(cable.ProgramEnd, ports.Text);
            // Index 3 of the baud-rate list is asserted below to be 9600.
            Get<ComboBox>("cmb_Baudrate").SelectedIndex = 3;
            // The open button toggles, so the caption check confirms it moved to its close state
            // and the port kept the cable's name.
            Ui.Click(form, "btn_SerialOpen");
            Assert.Equal("关闭串口", Get<Button>("btn_SerialOpen").Text);
            Assert.Equal(cable.ProgramEnd, SerialPortClass.Port.PortName);
            Assert.Equal(9600, SerialPortClass.Port.BaudRate);
        }

        private void OpenNetwork()
        {
            // Client mode with textBox3 holding the module's listening port connects the window to
            // the Module set up in the constructor.
            Get<ComboBox>("cmb_NetMode").SelectedIndex = (int)TCPType.TCPClient;
            form.textBox3.Text = port.ToString();
            Ui.Click(form, "btn_NetOpen");
            Assert.Equal("关闭网络", Get<Button>("btn_NetOpen").Text);
        }

        private void Close()
        {
            // Each open button toggles, so a second click on each closes both links and puts their
            // open captions back.
            Ui.Click(form, "btn_SerialOpen");
            Ui.Click(form, "btn_NetOpen");
            Assert.Equal("打开串口", Get<Button>("btn_SerialOpen").Text);
            Assert.Equal("打开网络", Get<Button>("btn_NetOpen").Text);
        }

        private void CloseWindow()
        {
            // The scanner thread is read before Close so it can still be joined afterwards; if it
            // runs past 5 s, the test fails.
            Thread scanner = Ui.Get<ScanningSerialPort>(form, "scanningSerialPort").MonitorCom;
            form.Close();
            Assert.True(scanner.Join(5000), "the scanner's thread ends with the window");
        }

        [Fact]
        public void LinksOpenCarryTextThroughTheModuleCloseAndOpenAgain()
        {
            TextBox received = Get<TextBox>("txb_Receive");
            // Two rounds check that both links can be closed and opened again on the same window.
            for (int round = 0; round < 2; round++)
            {
                OpenSerial();
                OpenNetwork();
                // network side first: once the module has passed it on, it holds the new connection and serial text has somewhere to go
                Get<TextBox>("txb_NetSend").Text = "network to serial " + round;
                Ui.Click(form, "btn_NetSend");
                Assert.True(Ui.Until(() => received.Text.Contains("[串口] network to serial " + round)), received.Text);
                Get<TextBox>("txb_SerialSend").Text = "serial to network " + round;
                Ui.Click(form, "btn_SerialSend");
                Assert.True(Ui.Until(() => received.Text.Contains("[网络] serial to network " + round)), received.Text);

                // the poller's labels follow
                Assert.True(Ui.Until(() => form.lab_Atkadr.Text == "127.0.0.1:" + port), form.lab_Atkadr.Text);
                // The wait ends once progressValue shows something other than "0" and the module
                // is reported online; cycleHZ must then read as a rate in B/s.
                Assert.True(Ui.Until(() => form.progressValue.Text != "0" && form.isBELMEZAOnline));
                Assert.EndsWith(" B/s", form.cycleHZ.Text);
                Close();
                // After both links close, the address label returns to "--" and the online flag
                // clears before the next round opens them again.
                Assert.True(Ui.Until(() => form.lab_Atkadr.Text == "--" && !form.isBELMEZAOnline));
            }
            CloseWindow();
        }

        [Fact]
        public void ToolButtonsOpenTheirDialogs()
        {
            // Server mode on a second free port; a separate Module connects in as client, and the
            // wait on socketClient confirms the window accepted it before any button is pressed.
            Get<ComboBox>("cmb_NetMode").SelectedIndex = (int)TCPType.TCPServer;
            Get<TextBox>("txb_LocalPort").Text = Ui.FreePort().ToString();
            Ui.Click(form, "btn_NetOpen");
            new Module().Connect("127.0.0.1", int.Parse(Get<TextBox>("txb_LocalPort").Text));
            Assert.True(Ui.Until(() => form.tcpSocket.socketClient != null));
            // With no file paths queued, Dialogs closes each modal window that opens and records
            // its type name, so each click can return.
            using (Dialogs dialogs = new Dialogs())
            {
                foreach (string button in new[] { "btn_FactoryConfig", "btn_SerialUpdate", "btn_NetUpdate", "btn_NetConfig" })
                    Ui.Click(form, button);
                // Opened keeps the click order; both update buttons open FrameUpdateFrom.
                Assert.Equal(new[] { "FactoryConfigFile", "FrameUpdateFrom", "FrameUpdateFrom", "NetConfigForm" }, dialogs.Opened);
            }
            // A second click closes the server link before the window is closed.
            Ui.Click(form, "btn_NetOpen");
            CloseWindow();
        }

        /// <summary>
        /// Writes the image to a temp file, shows an update dialog for the chosen link, hands that
        /// path to the file dialog OpenFileBtn opens, starts the send, and waits up to 30 s for
        /// each expected message box; on failure the message lists every box seen.
        /// </summary>
        private FrameUpdateFrom UpdateDialog(bool net, byte[] file, params string[] expected)
        {
            string path = Ui.TempFile(".belmeza");
            File.WriteAllBytes(path, file);
            FrameUpdateFrom dialog = new FrameUpdateFrom(form, net);
            dialog.Show();
            using (Dialogs dialogs = new Dialogs(path))
            {
                Ui.Click(dialog, "OpenFileBtn");
                Ui.Click(dialog, "SendFileBtn");
                foreach (string message in expected)
                    Assert.True(dialogs.WaitMessage(message, 30000), string.Join("|", dialogs.Messages));
            }
            return dialog;
        }

        [Fact]
        public void FirmwareUpdateRunsOverEachLinkAndRefusesBadFiles()
        {
            OpenSerial();
            OpenNetwork();
            foreach (bool net in new[] { false, true })
            {
                // Make seeds its random payload with the payload length, so the serial pass (900
                // bytes) and the network pass (901) send different images.
                byte[] file = Images.Make(1, net, 900 + (net ? 1 : 0));
                FrameUpdateFrom dialog = UpdateDialog(net, file, "OK. 请重启设备");
                Assert.True(Ui.Until(() => Ui.Get<ProgressBar>(dialog, "FwUptProgreebar").Value == 100));
                Assert.Equal("Progeress: 100%", Ui.Get<Label>(dialog, "progressValue").Text);
                // The module must end up holding exactly the payload: the file minus its 512-byte
                // header.
                Assert.Equal(file.Skip(512), module.Image);
                dialog.Close();
            }

            byte[] changed = Images.Make(1, true, 900);
            // Flipping one payload bit breaks the checksum Make put in the last byte, so the
            // dialog reports an invalid file and closes itself, which Visible being false shows.
            changed[600] ^= 0x10;
            Assert.False(UpdateDialog(true, changed, "Invalid File Format").Visible);
            // A well-formed image whose header type byte is 2 instead of 1 is refused with a
            // type-mismatch message, and this time the dialog stays open.
            FrameUpdateFrom other = UpdateDialog(true, Images.Make(2, true, 900), "固件类型与所选类型不符");
            Assert.True(other.Visible);
            other.Close();
            Close();
            CloseWindow();
        }
    }
}
