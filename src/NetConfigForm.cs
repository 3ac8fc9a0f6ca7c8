/*
 * Lets the user send a new WAN IP setting through an already connected TCPSocket. On load, the
 * editable combo box is filled with the socket's current remote address. The key handlers limit
 * input to digits and periods and map Enter and Escape to the two buttons. OK hands the text to
 * the socket and closes the dialog only when the send reports success.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Net;

namespace TTL2ETHTest
{
    public class NetConfigForm : Form
    {
        private TCPSocket tcpSocket;
        private IContainer components = null;
        private ComboBox cmb_Ipconfig;
        private Label label1;
        private Button btn_Cancle;
        private Button btn_OK;

        public NetConfigForm(TCPSocket tcp)
        {
            InitializeComponent();
            tcpSocket = tcp;
        }

        private void NetConfigForm_Load(object sender, EventArgs e)
        {
            // socketClient must already be connected, because RemoteEndPoint is cast to
            // IPEndPoint; its address becomes the only list entry.
            string ip = ((IPEndPoint)tcpSocket.socketClient.RemoteEndPoint).Address.ToString();
            this.cmb_Ipconfig.Items.Add(ip);

            cmb_Ipconfig.DropDownStyle = ComboBoxStyle.DropDown;
        }

        private void cmb_Ipconfig_KeyDown(object sender, KeyEventArgs e)
        {
            // Casting KeyValue to char makes the top-row digit keys D0–D9 read as '0'–'9', which
            // the regex below accepts, while letters read as 'A'–'Z' and fail it.
            char keyCode = (char)e.KeyValue;

            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = false;
                return;
            }
            else if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Escape)
            {
                e.Handled = false;
                return;
            }
            else if (e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Decimal || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9))
            {
                e.Handled = false;
                return;
            }

            string regStr = @"([0-9])|(\.)";
            Regex reg = new Regex(regStr);

            // Any key not let through above and not a digit is swallowed here, letters and arrow
            // keys included, so KeyPress never sees it.
            if (!reg.IsMatch(keyCode.ToString()))
            {
                e.SuppressKeyPress = true;
                return;
            }

            e.Handled = false;
        }

        private void cmb_Ipconfig_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 13 and 27 are the Enter and Escape characters; Enter with an empty box does nothing,
            // so OK is never triggered without an address.
            if (e.KeyChar == 13 && cmb_Ipconfig.Text != "")
            {
                btn_OK_Click(null, null);
            }
            else if (e.KeyChar == 27)
            {
                btn_Cancle_Click(null, null);
            }
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {

            tcpSocket.TTL2ET("WAN.IP", this.cmb_Ipconfig.Text);
            int num = tcpSocket.TTL2ET_SendByte();
            // Only 0 closes the dialog and only 1 shows the failure notice; any other return value
            // leaves the dialog open with no message.
            if (num == 0)
            {
                this.Close();
            }
            else if (num == 1)
            {
                MessageBox.Show("配置失败。\r\n注意：配置该项时请保证与服务器同一局域网，且IP在同一地址段", "注意");
            }
        }

        private void btn_Cancle_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cmb_Ipconfig = new ComboBox();
            this.label1 = new Label();
            this.btn_Cancle = new Button();
            this.btn_OK = new Button();
            this.SuspendLayout();
            // cmb_Ipconfig
            this.cmb_Ipconfig.FormattingEnabled = true;
            this.cmb_Ipconfig.Location = new Point(71, 20);
            this.cmb_Ipconfig.Name = "cmb_Ipconfig";
            this.cmb_Ipconfig.Size = new Size(160, 20);
            this.cmb_Ipconfig.TabIndex = 0;
            this.cmb_Ipconfig.KeyDown += new KeyEventHandler(this.cmb_Ipconfig_KeyDown);
            this.cmb_Ipconfig.KeyPress += new KeyPressEventHandler(this.cmb_Ipconfig_KeyPress);
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(18, 24);
            this.label1.Name = "label1";
            this.label1.Size = new Size(47, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "IP地址：";
            // btn_OK
            this.btn_OK.Location = new Point(71, 58);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new Size(75, 23);
            this.btn_OK.TabIndex = 2;
            this.btn_OK.Text = "确定";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
            // btn_Cancle
            this.btn_Cancle.Location = new Point(156, 58);
            this.btn_Cancle.Name = "btn_Cancle";
            this.btn_Cancle.Size = new Size(75, 23);
            this.btn_Cancle.TabIndex = 3;
            this.btn_Cancle.Text = "取消";
            this.btn_Cancle.UseVisualStyleBackColor = true;
            this.btn_Cancle.Click += new EventHandler(this.btn_Cancle_Click);
            // NetConfigForm
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(254, 97);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancle);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmb_Ipconfig);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetConfigForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "网络配置";
            this.Load += new EventHandler(this.NetConfigForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
