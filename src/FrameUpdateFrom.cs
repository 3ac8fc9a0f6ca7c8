/*
 * Firmware-update dialog: the user picks a .belmeza image, its header is checked and described,
 * and on send its payload goes to an UpdateFirmware transfer over the main form's serial port or
 * TCP socket. The isNetUpdate flag given at construction selects both the header variant that is
 * accepted and the connection type. The radio buttons set fwType, which must match the
 * firmware-type byte in the file header before any transfer starts. Progress reports come back
 * through a callback and are posted to the UI thread, where they drive the bar and the percentage
 * label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace TTL2ETHTest
{
    public partial class FrameUpdateFrom : Form
    {
        /// <summary>
        /// Supplies the serial port, the TCP socket, the port number text and the controls handed
        /// to ManageProtocal.
        /// </summary>
        private MainForm mForm;
        private ManageProtocal manageProtocal;
        /// <summary>
        /// Set by the radio buttons: 1 APP, 2 factory parameters, 3 module pack. It starts at 1 to
        /// match the APP button, which is checked by default.
        /// </summary>
        private byte fwType = 0x01;
        /// <summary>
        /// A network update accepts header byte 11 equal to 0x23 and sends over ConnType.Net;
        /// otherwise the byte must be 0x22 and the transfer uses ConnType.Com.
        /// </summary>
        private bool isNetUpdate = false;
        public FrameUpdateFrom(MainForm mainForm, bool isNetUpdate)
        {
            mForm = mainForm;
            this.isNetUpdate = isNetUpdate;
            InitializeComponent();
        }

        private void FrameUpdateFrom_Load(object sender, EventArgs e)
        {
            // Builds a protocol handler from the main form's controls and state, then stops the
            // main form's own protocol timer.
            manageProtocal = new ManageProtocal(mForm.progressValue, mForm.lab_Atkadr,
                                                mForm.sw, mForm.isBELMEZAOnline,
                                                mForm.timerIntervalBox, mForm.cycleHZ,mForm);
            mForm.manageProtocal.stopTimer();
            // Selecting index 0 raises SelectedIndexChanged, and its handler does nothing.
            cmb_fwLoadType.SelectedIndex = 0;

        }

        private void SendFileBtn_Click(object sender, EventArgs e)
        {
            byte[] top;
            byte[] data;
            // Cleared first so that a file rejected by GetFiramwareInfo leaves the tag null and
            // the click ends here; that method has already shown a message and closed the dialog.
            lab_Fver.Tag = null;
            GetFiramwareInfo();
            if (lab_Fver.Tag == null)
            {
                //无效文件，已提示
                return;
            }
            // The tag holds the header's firmware-type byte and must equal fwType; for example, a
            // header byte of 2 with APP selected (1) stops the send.
            if ((byte)lab_Fver.Tag != fwType)
            {
                MessageBox.Show("固件类型与所选类型不符", "提示");
                return;
            }
            // The file is read and checked a second time to get the payload that follows the
            // 512-byte header; top is not used after this.
            GetBELMEZAFileData.GetBELMEZATop(FilePathTbx.Text, out top, out data);
            UpdateFirmware update = new UpdateFirmware(mForm.serialPort, mForm.tcpSocket, data, isNetUpdate ? ConnType.Net : ConnType.Com);
            // Reports are posted to the UI thread with BeginInvoke and dropped once the form is
            // disposed or while it has no handle, because BeginInvoke needs a live handle.
            update.showProgress = (pro) =>
            {
                if (!IsDisposed && IsHandleCreated)
                {
                    BeginInvoke(new Action(() => updateProgBar(pro)));
                }
            };
            // Resets the bar and the label to 0% before the transfer starts.
            updateProgBar(0);
            update.Start();
        }

        private System.Collections.Generic.List<string> FWUpdateInfo = new List<string>();



        private void OpenFileBtn_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            if(isNetUpdate == false)
            {
                fileDialog.Filter = "belmeza file(*.belmeza)|*.belmeza";
            }
            else
            {
                fileDialog.Filter = "belmeza file(*.belmeza)|*.belmeza";
            }
            fileDialog.FileName = string.Empty;
            fileDialog.RestoreDirectory = true;
            // On cancel, the previous path and port text are kept.
            if (fileDialog.ShowDialog() != DialogResult.OK)
            {
                return;                
            }
            FilePathTbx.Text = fileDialog.FileName;
            // Placeholder text; GetFiramwareInfo replaces it with the main form's port number once
            // the file is accepted.
            textBox1.Text = "Port";
        }

        private void FileSendCancelBtx_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cmb_fwLoadType_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        //update the progressBar
        public void updateProgBar(int pro)
        {
            // Percent is truncated from pro divided by Maximum. With the default Maximum of 100,
            // pro 50 gives percent 50, which shows as 53 on the bar and 53% in the label, while
            // pro 2 gives 2 and is shown unchanged.
            double upDatePre = pro*1.0/(FwUptProgreebar.Maximum*1.0);
            int percent = (int)(100 * upDatePre);
            // Above 3 percent the bar and text run 3 ahead of the real value, so the first steps
            // show as a jump. Both are clamped at the top, so the text reads 100% at most.
            if(percent>3)
            {
                FwUptProgreebar.Value = Math.Min(pro + 3, FwUptProgreebar.Maximum);
                progressValue.Text = "Progeress: " + Math.Min(percent + 3, 100) + "%";
                if (pro == 0)
                {
                    // With pro equal to 0 inside this branch, percent is 0, so this call is only
                    // reached through the else branch.
                    Application.DoEvents();
                }
            }
            else
            {
                FwUptProgreebar.Value = pro;
                progressValue.Text = "Progeress: " + percent + "%";
                if (pro == 0)
                {
                    Application.DoEvents();
                }
            }      
        }

        //get the firmware infomation
        private string infoPath;
        private int provalue;

        /// <summary>
        /// Reads the chosen file's header and checks byte 11. On success it shows the series byte
        /// (offset 9) and the firmware-type byte (offset 6) as text and stores each raw byte in its
        /// label's Tag for SendFileBtn_Click. On failure it shows a message and closes the form,
        /// and lab_Fver.Tag stays unchanged.
        /// </summary>
        private void GetFiramwareInfo()
        {
            if (isNetUpdate == false)
            {
                byte[] Ver;
                byte[] data;
                bool ret;

                ret = GetBELMEZAFileData.GetBELMEZATop(FilePathTbx.Text, out Ver, out data);
                // Byte 11 must read 0x22 for a serial update, meaning high nibble 2 and low nibble
                // 2; 0x23 fails here and is accepted only in the network branch.
                if ((ret == true) && ((Ver[11] >> 4) == 2) && (((Ver[11] & 0x0f) == 2)))
                {

                   textBox1.Text = "Port #" + mForm.textBox3.Text;

                    // Offset 6 + 3 is header byte 9. Values 1 to 3 name the series, and anything
                    // else reads unknown, but the raw byte is still stored.
                    switch (Ver[6 + 3])
                    {
                        case 1:
                            lab_Sver.Text = "Core";
                            break;
                        case 2:
                            lab_Sver.Text = "Dongle";
                            break;
                        case 3:
                            lab_Sver.Text = "Mini";
                            break;
                        default:
                            lab_Sver.Text = "unknown";
                            break;
                    }
                    lab_Sver.Tag = Ver[6 + 3];

                    switch (Ver[6])
                    {
                        case 1:
                            lab_Fver.Text = "APP";
                            break;
                        case 2:
                            lab_Fver.Text = "Factory Parameter";
                            break;
                        case 3:
                            lab_Fver.Text = "Module Pack";
                            break;
                        case 4:
                            lab_Fver.Text = "Webpage";
                            break;
                        default:
                            lab_Fver.Text = "unknown";
                            break;
                    }
                    // Stored even when the value is unknown, so the type check in
                    // SendFileBtn_Click compares the raw byte.
                    lab_Fver.Tag = Ver[6];
                }
                else
                {
                    MessageBox.Show("Invalid File Format");
                    // Closing ends the dialog, and the caller then finds lab_Fver.Tag still null
                    // and returns.
                    this.Close();
                }
            }
            else if(isNetUpdate == true)
            {
                byte[] Ver;
                byte[] data;
                bool ret;

                ret = GetBELMEZAFileData.GetBELMEZATop(FilePathTbx.Text, out Ver, out data);
                // Same parsing as the serial branch, except that byte 11 must be 0x23.
                if ((ret == true) && ((Ver[11] >> 4) == 2) && (((Ver[11] & 0x0f) == 3)))
                {

                    textBox1.Text = "Port #" + mForm.textBox3.Text;

                    switch (Ver[6 + 3])
                    {
                        case 1:
                            lab_Sver.Text = "Core";
                            break;
                        case 2:
                            lab_Sver.Text = "Dongle";
                            break;
                        case 3:
                            lab_Sver.Text = "Mini";
                            break;
                        default:
                            lab_Sver.Text = "unknown";
                            break;
                    }
                    lab_Sver.Tag = Ver[6 + 3];

                    switch (Ver[6])
                    {
                        case 1:
                            lab_Fver.Text = "APP";
                            break;
                        case 2:
                            lab_Fver.Text = "Factory Parameter";
                            break;
                        case 3:
                            lab_Fver.Text = "Module Pack";
                            break;
                        case 4:
                            lab_Fver.Text = "Webpage";
                            break;
                        default:
                            lab_Fver.Text = "unknown";
                            break;
                    }
                    lab_Fver.Tag = Ver[6];
                }
                else
                {
                    MessageBox.Show("Invalid File Format");
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Each handler sets fwType only when its own button becomes checked, so the button that is
        /// unchecked in the same switch does not overwrite it.
        /// </summary>
        private void rb_APP_CheckedChanged(object sender, EventArgs e)
        {
            if(rb_APP.Checked == true)
            {
                fwType = 0x01;
            }
        }

        private void rb_FactoryPara_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_FactoryPara.Checked == true)
            {
                fwType = 0x02;
            }
        }

        private void rb_ModulPack_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_ModulPack.Checked == true)
            {
                fwType = 0x03;
            }
        }
    }
}
