namespace TTL2ETHTest
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmb_Port = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmb_Baudrate = new System.Windows.Forms.ComboBox();
            this.btn_SerialOpen = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmb_NetMode = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txb_TargetIP = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txb_LocalPort = new System.Windows.Forms.TextBox();
            this.btn_NetOpen = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txb_Receive = new System.Windows.Forms.TextBox();
            this.txb_SerialSend = new System.Windows.Forms.TextBox();
            this.btn_SerialSend = new System.Windows.Forms.Button();
            this.txb_NetSend = new System.Windows.Forms.TextBox();
            this.btn_NetSend = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.lab_Atkadr = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.progressValue = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.cycleHZ = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.timerIntervalBox = new System.Windows.Forms.TextBox();
            this.btn_FactoryConfig = new System.Windows.Forms.Button();
            this.btn_SerialUpdate = new System.Windows.Forms.Button();
            this.btn_NetUpdate = new System.Windows.Forms.Button();
            this.btn_NetConfig = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cmb_Port);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cmb_Baudrate);
            this.groupBox1.Controls.Add(this.btn_SerialOpen);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(330, 140);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "串口";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "端口：";
            // 
            // cmb_Port
            // 
            this.cmb_Port.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cmb_Port.FormattingEnabled = true;
            this.cmb_Port.Location = new System.Drawing.Point(74, 25);
            this.cmb_Port.Name = "cmb_Port";
            this.cmb_Port.Size = new System.Drawing.Size(244, 20);
            this.cmb_Port.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "波特率：";
            // 
            // cmb_Baudrate
            // 
            this.cmb_Baudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Baudrate.FormattingEnabled = true;
            this.cmb_Baudrate.Location = new System.Drawing.Point(74, 55);
            this.cmb_Baudrate.Name = "cmb_Baudrate";
            this.cmb_Baudrate.Size = new System.Drawing.Size(100, 20);
            this.cmb_Baudrate.TabIndex = 5;
            // 
            // btn_SerialOpen
            // 
            this.btn_SerialOpen.Location = new System.Drawing.Point(218, 100);
            this.btn_SerialOpen.Name = "btn_SerialOpen";
            this.btn_SerialOpen.Size = new System.Drawing.Size(100, 26);
            this.btn_SerialOpen.TabIndex = 6;
            this.btn_SerialOpen.Text = "打开串口";
            this.btn_SerialOpen.UseVisualStyleBackColor = true;
            this.btn_SerialOpen.Click += new System.EventHandler(this.btn_SerialOpen_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.cmb_NetMode);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.txb_TargetIP);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.textBox3);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.txb_LocalPort);
            this.groupBox2.Controls.Add(this.btn_NetOpen);
            this.groupBox2.Location = new System.Drawing.Point(352, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(336, 140);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "网络";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "模式：";
            // 
            // cmb_NetMode
            // 
            this.cmb_NetMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_NetMode.FormattingEnabled = true;
            this.cmb_NetMode.Items.AddRange(new object[] {
            "TCP服务器",
            "TCP客户端",
            "UDP",
            "UDP组播"});
            this.cmb_NetMode.Location = new System.Drawing.Point(86, 25);
            this.cmb_NetMode.Name = "cmb_NetMode";
            this.cmb_NetMode.Size = new System.Drawing.Size(120, 20);
            this.cmb_NetMode.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 10;
            this.label4.Text = "目标IP：";
            // 
            // txb_TargetIP
            // 
            this.txb_TargetIP.Location = new System.Drawing.Point(86, 52);
            this.txb_TargetIP.Name = "txb_TargetIP";
            this.txb_TargetIP.Size = new System.Drawing.Size(120, 21);
            this.txb_TargetIP.TabIndex = 11;
            this.txb_TargetIP.Text = "127.0.0.1";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 82);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 12;
            this.label5.Text = "目标端口：";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(86, 79);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(60, 21);
            this.textBox3.TabIndex = 13;
            this.textBox3.Text = "8080";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 109);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 14;
            this.label6.Text = "本地端口：";
            // 
            // txb_LocalPort
            // 
            this.txb_LocalPort.Location = new System.Drawing.Point(86, 106);
            this.txb_LocalPort.Name = "txb_LocalPort";
            this.txb_LocalPort.Size = new System.Drawing.Size(60, 21);
            this.txb_LocalPort.TabIndex = 15;
            this.txb_LocalPort.Text = "8081";
            // 
            // btn_NetOpen
            // 
            this.btn_NetOpen.Location = new System.Drawing.Point(224, 100);
            this.btn_NetOpen.Name = "btn_NetOpen";
            this.btn_NetOpen.Size = new System.Drawing.Size(100, 26);
            this.btn_NetOpen.TabIndex = 16;
            this.btn_NetOpen.Text = "打开网络";
            this.btn_NetOpen.UseVisualStyleBackColor = true;
            this.btn_NetOpen.Click += new System.EventHandler(this.btn_NetOpen_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txb_Receive);
            this.groupBox3.Controls.Add(this.txb_SerialSend);
            this.groupBox3.Controls.Add(this.btn_SerialSend);
            this.groupBox3.Controls.Add(this.txb_NetSend);
            this.groupBox3.Controls.Add(this.btn_NetSend);
            this.groupBox3.Location = new System.Drawing.Point(12, 160);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(676, 296);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "数据";
            // 
            // txb_Receive
            // 
            this.txb_Receive.Location = new System.Drawing.Point(12, 20);
            this.txb_Receive.Name = "txb_Receive";
            this.txb_Receive.Size = new System.Drawing.Size(652, 200);
            this.txb_Receive.TabIndex = 18;
            this.txb_Receive.Multiline = true;
            this.txb_Receive.ReadOnly = true;
            this.txb_Receive.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // txb_SerialSend
            // 
            this.txb_SerialSend.Location = new System.Drawing.Point(12, 232);
            this.txb_SerialSend.Name = "txb_SerialSend";
            this.txb_SerialSend.Size = new System.Drawing.Size(540, 21);
            this.txb_SerialSend.TabIndex = 19;
            // 
            // btn_SerialSend
            // 
            this.btn_SerialSend.Location = new System.Drawing.Point(560, 229);
            this.btn_SerialSend.Name = "btn_SerialSend";
            this.btn_SerialSend.Size = new System.Drawing.Size(104, 26);
            this.btn_SerialSend.TabIndex = 20;
            this.btn_SerialSend.Text = "串口发送";
            this.btn_SerialSend.UseVisualStyleBackColor = true;
            this.btn_SerialSend.Click += new System.EventHandler(this.btn_SerialSend_Click);
            // 
            // txb_NetSend
            // 
            this.txb_NetSend.Location = new System.Drawing.Point(12, 264);
            this.txb_NetSend.Name = "txb_NetSend";
            this.txb_NetSend.Size = new System.Drawing.Size(540, 21);
            this.txb_NetSend.TabIndex = 21;
            // 
            // btn_NetSend
            // 
            this.btn_NetSend.Location = new System.Drawing.Point(560, 261);
            this.btn_NetSend.Name = "btn_NetSend";
            this.btn_NetSend.Size = new System.Drawing.Size(104, 26);
            this.btn_NetSend.TabIndex = 22;
            this.btn_NetSend.Text = "网络发送";
            this.btn_NetSend.UseVisualStyleBackColor = true;
            this.btn_NetSend.Click += new System.EventHandler(this.btn_NetSend_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.lab_Atkadr);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.progressValue);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.cycleHZ);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.timerIntervalBox);
            this.groupBox4.Location = new System.Drawing.Point(12, 462);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(676, 50);
            this.groupBox4.TabIndex = 23;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "状态";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 24;
            this.label7.Text = "对端：";
            // 
            // lab_Atkadr
            // 
            this.lab_Atkadr.Location = new System.Drawing.Point(56, 22);
            this.lab_Atkadr.Name = "lab_Atkadr";
            this.lab_Atkadr.Size = new System.Drawing.Size(150, 12);
            this.lab_Atkadr.TabIndex = 25;
            this.lab_Atkadr.Text = "--";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(212, 22);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 12);
            this.label8.TabIndex = 26;
            this.label8.Text = "接收：";
            // 
            // progressValue
            // 
            this.progressValue.Location = new System.Drawing.Point(256, 22);
            this.progressValue.Name = "progressValue";
            this.progressValue.Size = new System.Drawing.Size(90, 12);
            this.progressValue.TabIndex = 27;
            this.progressValue.Text = "0";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(352, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 12);
            this.label9.TabIndex = 28;
            this.label9.Text = "速率：";
            // 
            // cycleHZ
            // 
            this.cycleHZ.Location = new System.Drawing.Point(396, 22);
            this.cycleHZ.Name = "cycleHZ";
            this.cycleHZ.Size = new System.Drawing.Size(90, 12);
            this.cycleHZ.TabIndex = 29;
            this.cycleHZ.Text = "0 B/s";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(496, 22);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 30;
            this.label10.Text = "间隔(ms)：";
            // 
            // timerIntervalBox
            // 
            this.timerIntervalBox.Location = new System.Drawing.Point(566, 18);
            this.timerIntervalBox.Name = "timerIntervalBox";
            this.timerIntervalBox.Size = new System.Drawing.Size(60, 21);
            this.timerIntervalBox.TabIndex = 31;
            this.timerIntervalBox.Text = "1000";
            // 
            // btn_FactoryConfig
            // 
            this.btn_FactoryConfig.Location = new System.Drawing.Point(12, 522);
            this.btn_FactoryConfig.Name = "btn_FactoryConfig";
            this.btn_FactoryConfig.Size = new System.Drawing.Size(130, 26);
            this.btn_FactoryConfig.TabIndex = 32;
            this.btn_FactoryConfig.Text = "出厂配置文件";
            this.btn_FactoryConfig.UseVisualStyleBackColor = true;
            this.btn_FactoryConfig.Click += new System.EventHandler(this.btn_FactoryConfig_Click);
            // 
            // btn_SerialUpdate
            // 
            this.btn_SerialUpdate.Location = new System.Drawing.Point(150, 522);
            this.btn_SerialUpdate.Name = "btn_SerialUpdate";
            this.btn_SerialUpdate.Size = new System.Drawing.Size(130, 26);
            this.btn_SerialUpdate.TabIndex = 33;
            this.btn_SerialUpdate.Text = "串口升级固件";
            this.btn_SerialUpdate.UseVisualStyleBackColor = true;
            this.btn_SerialUpdate.Click += new System.EventHandler(this.btn_SerialUpdate_Click);
            // 
            // btn_NetUpdate
            // 
            this.btn_NetUpdate.Location = new System.Drawing.Point(288, 522);
            this.btn_NetUpdate.Name = "btn_NetUpdate";
            this.btn_NetUpdate.Size = new System.Drawing.Size(130, 26);
            this.btn_NetUpdate.TabIndex = 34;
            this.btn_NetUpdate.Text = "网络升级固件";
            this.btn_NetUpdate.UseVisualStyleBackColor = true;
            this.btn_NetUpdate.Click += new System.EventHandler(this.btn_NetUpdate_Click);
            // 
            // btn_NetConfig
            // 
            this.btn_NetConfig.Location = new System.Drawing.Point(426, 522);
            this.btn_NetConfig.Name = "btn_NetConfig";
            this.btn_NetConfig.Size = new System.Drawing.Size(130, 26);
            this.btn_NetConfig.TabIndex = 35;
            this.btn_NetConfig.Text = "网络配置";
            this.btn_NetConfig.UseVisualStyleBackColor = true;
            this.btn_NetConfig.Click += new System.EventHandler(this.btn_NetConfig_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 562);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.btn_FactoryConfig);
            this.Controls.Add(this.btn_SerialUpdate);
            this.Controls.Add(this.btn_NetUpdate);
            this.Controls.Add(this.btn_NetConfig);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TTL转以太网模块测试";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmb_Port;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmb_Baudrate;
        private System.Windows.Forms.Button btn_SerialOpen;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmb_NetMode;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txb_TargetIP;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txb_LocalPort;
        private System.Windows.Forms.Button btn_NetOpen;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txb_Receive;
        private System.Windows.Forms.TextBox txb_SerialSend;
        private System.Windows.Forms.Button btn_SerialSend;
        private System.Windows.Forms.TextBox txb_NetSend;
        private System.Windows.Forms.Button btn_NetSend;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label7;
        public System.Windows.Forms.Label lab_Atkadr;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.Label progressValue;
        private System.Windows.Forms.Label label9;
        public System.Windows.Forms.Label cycleHZ;
        private System.Windows.Forms.Label label10;
        public System.Windows.Forms.TextBox timerIntervalBox;
        private System.Windows.Forms.Button btn_FactoryConfig;
        private System.Windows.Forms.Button btn_SerialUpdate;
        private System.Windows.Forms.Button btn_NetUpdate;
        private System.Windows.Forms.Button btn_NetConfig;
    }
}
