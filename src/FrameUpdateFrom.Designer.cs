namespace TTL2ETHTest
{
    partial class FrameUpdateFrom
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
            this.rb_APP = new System.Windows.Forms.RadioButton();
            this.rb_Web = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.rb_FactoryPara = new System.Windows.Forms.RadioButton();
            this.rb_ModulPack = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lab_Fver = new System.Windows.Forms.Label();
            this.lab_Sver = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.FilePathTbx = new System.Windows.Forms.TextBox();
            this.cmb_fwLoadType = new System.Windows.Forms.ComboBox();
            this.OpenFileBtn = new System.Windows.Forms.Button();
            this.SendFileBtn = new System.Windows.Forms.Button();
            this.FileSendCancelBtx = new System.Windows.Forms.Button();
            this.progressValue = new System.Windows.Forms.Label();
            this.FwUptProgreebar = new System.Windows.Forms.ProgressBar();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rb_APP
            // 
            this.rb_APP.AutoSize = true;
            this.rb_APP.Checked = true;
            this.rb_APP.Location = new System.Drawing.Point(8, 19);
            this.rb_APP.Name = "rb_APP";
            this.rb_APP.Size = new System.Drawing.Size(61, 16);
            this.rb_APP.TabIndex = 1;
            this.rb_APP.TabStop = true;
            this.rb_APP.Tag = "1";
            this.rb_APP.Text = "APP";
            this.rb_APP.UseVisualStyleBackColor = true;
            this.rb_APP.CheckedChanged += new System.EventHandler(this.rb_APP_CheckedChanged);
            // 
            // rb_Web
            // 
            this.rb_Web.AutoSize = true;
            this.rb_Web.Enabled = false;
            this.rb_Web.Location = new System.Drawing.Point(8, 63);
            this.rb_Web.Name = "rb_Web";
            this.rb_Web.Size = new System.Drawing.Size(107, 16);
            this.rb_Web.TabIndex = 3;
            this.rb_Web.Tag = "2";
            this.rb_Web.Text = "WEB  Contents";
            this.rb_Web.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 149);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "type:";
            // 
            // rb_FactoryPara
            // 
            this.rb_FactoryPara.AutoSize = true;
            this.rb_FactoryPara.Location = new System.Drawing.Point(8, 41);
            this.rb_FactoryPara.Name = "rb_FactoryPara";
            this.rb_FactoryPara.Size = new System.Drawing.Size(140, 16);
            this.rb_FactoryPara.TabIndex = 2;
            this.rb_FactoryPara.Tag = "3";
            this.rb_FactoryPara.Text = "Factory Parameters";
            this.rb_FactoryPara.UseVisualStyleBackColor = true;
            this.rb_FactoryPara.CheckedChanged += new System.EventHandler(this.rb_FactoryPara_CheckedChanged);
            // 
            // rb_ModulPack
            // 
            this.rb_ModulPack.AutoSize = true;
            this.rb_ModulPack.Enabled = false;
            this.rb_ModulPack.Location = new System.Drawing.Point(8, 85);
            this.rb_ModulPack.Name = "rb_ModulPack";
            this.rb_ModulPack.Size = new System.Drawing.Size(104, 16);
            this.rb_ModulPack.TabIndex = 5;
            this.rb_ModulPack.Tag = "4";
            this.rb_ModulPack.Text = "Modules Pack";
            this.rb_ModulPack.UseVisualStyleBackColor = true;
            this.rb_ModulPack.CheckedChanged += new System.EventHandler(this.rb_ModulPack_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lab_Fver);
            this.groupBox1.Controls.Add(this.lab_Sver);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.rb_ModulPack);
            this.groupBox1.Controls.Add(this.rb_APP);
            this.groupBox1.Controls.Add(this.rb_Web);
            this.groupBox1.Controls.Add(this.rb_FactoryPara);
            this.groupBox1.Location = new System.Drawing.Point(12, 53);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(287, 172);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Firmware encode";
            // 
            // lab_Fver
            // 
            this.lab_Fver.Location = new System.Drawing.Point(56, 141);
            this.lab_Fver.Name = "lab_Fver";
            this.lab_Fver.Size = new System.Drawing.Size(197, 24);
            this.lab_Fver.TabIndex = 6;
            this.lab_Fver.Text = "APP";
            // 
            // lab_Sver
            // 
            this.lab_Sver.Location = new System.Drawing.Point(56, 120);
            this.lab_Sver.Name = "lab_Sver";
            this.lab_Sver.Size = new System.Drawing.Size(190, 16);
            this.lab_Sver.TabIndex = 7;
            this.lab_Sver.Text = "Core";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "Series:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 143);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 7;
            this.label5.Text = "Target:";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.Control;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Location = new System.Drawing.Point(62, 236);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.textBox1.Size = new System.Drawing.Size(119, 21);
            this.textBox1.TabIndex = 9;
            this.textBox1.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 239);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "Port:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(137, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "Pick FW Image File (.belmeza):";
            // 
            // FilePathTbx
            // 
            this.FilePathTbx.BackColor = System.Drawing.SystemColors.Control;
            this.FilePathTbx.Location = new System.Drawing.Point(47, 9);
            this.FilePathTbx.Name = "FilePathTbx";
            this.FilePathTbx.ReadOnly = true;
            this.FilePathTbx.Size = new System.Drawing.Size(232, 21);
            this.FilePathTbx.TabIndex = 11;
            // 
            // cmb_fwLoadType
            // 
            this.cmb_fwLoadType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_fwLoadType.FormattingEnabled = true;
            this.cmb_fwLoadType.Items.AddRange(new object[] {
            "DFU UPDAT",
            "JTAG UPDATE"});
            this.cmb_fwLoadType.Location = new System.Drawing.Point(-1000, 220);
            this.cmb_fwLoadType.Name = "cmb_fwLoadType";
            this.cmb_fwLoadType.Size = new System.Drawing.Size(121, 20);
            this.cmb_fwLoadType.TabIndex = 13;
            this.cmb_fwLoadType.SelectedIndexChanged += new System.EventHandler(this.cmb_fwLoadType_SelectedIndexChanged);
            // 
            // OpenFileBtn
            // 
            this.OpenFileBtn.Location = new System.Drawing.Point(281, 8);
            this.OpenFileBtn.Name = "OpenFileBtn";
            this.OpenFileBtn.Size = new System.Drawing.Size(18, 20);
            this.OpenFileBtn.TabIndex = 14;
            this.OpenFileBtn.Text = "...";
            this.OpenFileBtn.UseVisualStyleBackColor = true;
            this.OpenFileBtn.Click += new System.EventHandler(this.OpenFileBtn_Click);
            // 
            // SendFileBtn
            // 
            this.SendFileBtn.Location = new System.Drawing.Point(12, 320);
            this.SendFileBtn.Name = "SendFileBtn";
            this.SendFileBtn.Size = new System.Drawing.Size(100, 26);
            this.SendFileBtn.TabIndex = 16;
            this.SendFileBtn.Text = "Send File";
            this.SendFileBtn.UseVisualStyleBackColor = true;
            this.SendFileBtn.Click += new System.EventHandler(this.SendFileBtn_Click);
            // 
            // FileSendCancelBtx
            // 
            this.FileSendCancelBtx.Location = new System.Drawing.Point(219, 320);
            this.FileSendCancelBtx.Name = "FileSendCancelBtx";
            this.FileSendCancelBtx.Size = new System.Drawing.Size(97, 26);
            this.FileSendCancelBtx.TabIndex = 17;
            this.FileSendCancelBtx.Text = "Cancel";
            this.FileSendCancelBtx.UseVisualStyleBackColor = true;
            this.FileSendCancelBtx.Click += new System.EventHandler(this.FileSendCancelBtx_Click);
            // 
            // progressValue
            // 
            this.progressValue.AutoSize = true;
            this.progressValue.Location = new System.Drawing.Point(132, 261);
            this.progressValue.Name = "progressValue";
            this.progressValue.Size = new System.Drawing.Size(23, 12);
            this.progressValue.TabIndex = 18;
            this.progressValue.Text = "0%";
            // 
            // FwUptProgreebar
            // 
            this.FwUptProgreebar.Location = new System.Drawing.Point(12, 281);
            this.FwUptProgreebar.Name = "FwUptProgreebar";
            this.FwUptProgreebar.Size = new System.Drawing.Size(287, 22);
            this.FwUptProgreebar.TabIndex = 15;
            // 
            // FrameUpdateFrom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(311, 358);
            this.Controls.Add(this.progressValue);
            this.Controls.Add(this.FileSendCancelBtx);
            this.Controls.Add(this.SendFileBtn);
            this.Controls.Add(this.FwUptProgreebar);
            this.Controls.Add(this.OpenFileBtn);
            this.Controls.Add(this.cmb_fwLoadType);
            this.Controls.Add(this.FilePathTbx);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrameUpdateFrom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Firmware Update";
            this.Load += new System.EventHandler(this.FrameUpdateFrom_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.RadioButton rb_APP;
        private System.Windows.Forms.RadioButton rb_Web;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rb_FactoryPara;
        private System.Windows.Forms.RadioButton rb_ModulPack;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox FilePathTbx;
        private System.Windows.Forms.ComboBox cmb_fwLoadType;
        private System.Windows.Forms.Button OpenFileBtn;
        public System.Windows.Forms.ProgressBar FwUptProgreebar;
        private System.Windows.Forms.Button SendFileBtn;
        private System.Windows.Forms.Button FileSendCancelBtx;
        private System.Windows.Forms.Label progressValue;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lab_Sver;
        private System.Windows.Forms.Label lab_Fver;
        private System.Windows.Forms.Label label5;
    }
}
