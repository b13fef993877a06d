namespace LorvaVex
{
    partial class ConnHeadsetandUpdater
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnHeadsetandUpdater));
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelPromptMessage = new System.Windows.Forms.Label();
            this.backgroundWorkerCheckBLVer = new System.ComponentModel.BackgroundWorker();
            this.labelpoweron = new System.Windows.Forms.Label();
            this.labelplugdongle = new System.Windows.Forms.Label();
            this.backgroundWorkerCheckEEPROMData = new System.ComponentModel.BackgroundWorker();
            this.labeldongletargetver = new System.Windows.Forms.Label();
            this.labelDongleVer = new System.Windows.Forms.Label();
            this.backgroundWorkerRecover = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerSetFlashMode = new System.ComponentModel.BackgroundWorker();
            this.labelUpdateInfor = new System.Windows.Forms.Label();
            this.progressBarupdate = new CustomProgressBar.CustomProgressBar();
            this.labelUpdateprogress = new System.Windows.Forms.Label();
            this.backgroundWorkerUnstallDriver = new System.ComponentModel.BackgroundWorker();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorkerCheckDeviceVer = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerRetry = new System.ComponentModel.BackgroundWorker();
            this.buttonUpdate = new CustomerFirmwareUpdater.MyButton();
            this.buttonCancel = new CustomerFirmwareUpdater.MyButton();
            this.SuspendLayout();
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.BackColor = System.Drawing.Color.Transparent;
            this.labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelHeader.Location = new System.Drawing.Point(38, 27);
            this.labelHeader.Margin = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(0, 20);
            this.labelHeader.TabIndex = 25;
            this.labelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConnHeadsetandUpdater_MouseDown);
            this.labelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConnHeadsetandUpdater_MouseMove);
            // 
            // labelPromptMessage
            // 
            this.labelPromptMessage.BackColor = System.Drawing.Color.Transparent;
            this.labelPromptMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPromptMessage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelPromptMessage.Location = new System.Drawing.Point(9, 354);
            this.labelPromptMessage.Margin = new System.Windows.Forms.Padding(0);
            this.labelPromptMessage.Name = "labelPromptMessage";
            this.labelPromptMessage.Size = new System.Drawing.Size(712, 51);
            this.labelPromptMessage.TabIndex = 39;
            this.labelPromptMessage.Text = "Update is required";
            this.labelPromptMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPromptMessage.Visible = false;
            this.labelPromptMessage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConnHeadsetandUpdater_MouseDown);
            this.labelPromptMessage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConnHeadsetandUpdater_MouseMove);
            // 
            // backgroundWorkerCheckBLVer
            // 
            this.backgroundWorkerCheckBLVer.WorkerReportsProgress = true;
            this.backgroundWorkerCheckBLVer.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCheckBLVer_DoWork);
            this.backgroundWorkerCheckBLVer.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerCheckBLVer_RunWorkerCompleted);
            // 
            // labelpoweron
            // 
            this.labelpoweron.BackColor = System.Drawing.Color.Transparent;
            this.labelpoweron.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelpoweron.Location = new System.Drawing.Point(287, 158);
            this.labelpoweron.Margin = new System.Windows.Forms.Padding(0);
            this.labelpoweron.Name = "labelpoweron";
            this.labelpoweron.Size = new System.Drawing.Size(390, 23);
            this.labelpoweron.TabIndex = 43;
            this.labelpoweron.Visible = false;
            this.labelpoweron.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConnHeadsetandUpdater_MouseDown);
            this.labelpoweron.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConnHeadsetandUpdater_MouseMove);
            // 
            // labelplugdongle
            // 
            this.labelplugdongle.BackColor = System.Drawing.Color.Transparent;
            this.labelplugdongle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelplugdongle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelplugdongle.Location = new System.Drawing.Point(287, 149);
            this.labelplugdongle.Margin = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this.labelplugdongle.Name = "labelplugdongle";
            this.labelplugdongle.Size = new System.Drawing.Size(390, 41);
            this.labelplugdongle.TabIndex = 44;
            this.labelplugdongle.Text = "Plug in the wireless USB transceiver (dongle) to your PC.";
            this.labelplugdongle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // backgroundWorkerCheckEEPROMData
            // 
            this.backgroundWorkerCheckEEPROMData.WorkerReportsProgress = true;
            this.backgroundWorkerCheckEEPROMData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCheckEEPROMData_DoWork);
            this.backgroundWorkerCheckEEPROMData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerCheckEEPROMData_RunWorkerCompleted);
            // 
            // labeldongletargetver
            // 
            this.labeldongletargetver.AutoSize = true;
            this.labeldongletargetver.BackColor = System.Drawing.Color.Transparent;
            this.labeldongletargetver.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labeldongletargetver.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labeldongletargetver.Location = new System.Drawing.Point(39, 524);
            this.labeldongletargetver.Margin = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this.labeldongletargetver.Name = "labeldongletargetver";
            this.labeldongletargetver.Size = new System.Drawing.Size(96, 16);
            this.labeldongletargetver.TabIndex = 38;
            this.labeldongletargetver.Text = "Latest Version:";
            this.labeldongletargetver.Visible = false;
            this.labeldongletargetver.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConnHeadsetandUpdater_MouseDown);
            this.labeldongletargetver.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConnHeadsetandUpdater_MouseMove);
            // 
            // labelDongleVer
            // 
            this.labelDongleVer.AutoSize = true;
            this.labelDongleVer.BackColor = System.Drawing.Color.Transparent;
            this.labelDongleVer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDongleVer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDongleVer.Location = new System.Drawing.Point(39, 500);
            this.labelDongleVer.Margin = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this.labelDongleVer.Name = "labelDongleVer";
            this.labelDongleVer.Size = new System.Drawing.Size(104, 16);
            this.labelDongleVer.TabIndex = 36;
            this.labelDongleVer.Text = "Dongle Version:";
            this.labelDongleVer.Visible = false;
            this.labelDongleVer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConnHeadsetandUpdater_MouseDown);
            this.labelDongleVer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConnHeadsetandUpdater_MouseMove);
            // 
            // backgroundWorkerRecover
            // 
            this.backgroundWorkerRecover.WorkerReportsProgress = true;
            this.backgroundWorkerRecover.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRecover_DoWork);
            this.backgroundWorkerRecover.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerRecover_ProgressChanged);
            this.backgroundWorkerRecover.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerRecover_RunWorkerCompleted);
            // 
            // backgroundWorkerSetFlashMode
            // 
            this.backgroundWorkerSetFlashMode.WorkerReportsProgress = true;
            this.backgroundWorkerSetFlashMode.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSetFlashMode_DoWork);
            this.backgroundWorkerSetFlashMode.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerSetFlashMode_ProgressChanged);
            this.backgroundWorkerSetFlashMode.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSetFlashMode_RunWorkerCompleted);
            // 
            // labelUpdateInfor
            // 
            this.labelUpdateInfor.BackColor = System.Drawing.Color.Transparent;
            this.labelUpdateInfor.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.labelUpdateInfor.ForeColor = System.Drawing.Color.FromArgb(118, 118, 118);
            this.labelUpdateInfor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelUpdateInfor.Location = new System.Drawing.Point(38, 410);
            this.labelUpdateInfor.Margin = new System.Windows.Forms.Padding(0);
            this.labelUpdateInfor.Name = "labelUpdateInfor";
            this.labelUpdateInfor.Size = new System.Drawing.Size(295, 18);
            this.labelUpdateInfor.TabIndex = 45;
            this.labelUpdateInfor.Visible = false;
            // 
            // progressBarupdate
            // 
            this.progressBarupdate.BackColor = System.Drawing.Color.Transparent;
            this.progressBarupdate.Location = new System.Drawing.Point(42, 428);
            this.progressBarupdate.Margin = new System.Windows.Forms.Padding(0);
            this.progressBarupdate.Maximum = 100;
            this.progressBarupdate.Minimum = 0;
            this.progressBarupdate.Name = "progressBarupdate";
            this.progressBarupdate.PercentageVisible = false;
            this.progressBarupdate.ProgressBarBorderColor = System.Drawing.Color.Transparent;
            this.progressBarupdate.ProgressBarColor = System.Drawing.Color.FromArgb(68, 214, 44);
            this.progressBarupdate.ProgressFont = new System.Drawing.Font("Arial", 10F);
            this.progressBarupdate.Size = new System.Drawing.Size(648, 7);
            this.progressBarupdate.TabIndex = 46;
            this.progressBarupdate.Value = 0;
            this.progressBarupdate.Visible = false;
            // 
            // labelUpdateprogress
            // 
            this.labelUpdateprogress.BackColor = System.Drawing.Color.Transparent;
            this.labelUpdateprogress.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.labelUpdateprogress.ForeColor = System.Drawing.Color.FromArgb(118, 118, 118);
            this.labelUpdateprogress.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelUpdateprogress.Location = new System.Drawing.Point(619, 405);
            this.labelUpdateprogress.Margin = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this.labelUpdateprogress.Name = "labelUpdateprogress";
            this.labelUpdateprogress.Size = new System.Drawing.Size(69, 23);
            this.labelUpdateprogress.TabIndex = 47;
            this.labelUpdateprogress.Text = "0%";
            this.labelUpdateprogress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelUpdateprogress.Visible = false;
            // 
            // backgroundWorkerUnstallDriver
            // 
            this.backgroundWorkerUnstallDriver.WorkerReportsProgress = true;
            this.backgroundWorkerUnstallDriver.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerUnstallDriver_DoWork);
            this.backgroundWorkerUnstallDriver.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerUnstallDriver_ProgressChanged);
            this.backgroundWorkerUnstallDriver.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerUnstallDriver_RunWorkerCompleted);
            // 
            // timer1
            // 
            this.timer1.Interval = 30000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // backgroundWorkerCheckDeviceVer
            // 
            this.backgroundWorkerCheckDeviceVer.WorkerReportsProgress = true;
            this.backgroundWorkerCheckDeviceVer.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCheckDeviceVer_DoWork);
            this.backgroundWorkerCheckDeviceVer.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerCheckDeviceVer_ProgressChanged);
            this.backgroundWorkerCheckDeviceVer.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerCheckDeviceVer_RunWorkerCompleted);
            // 
            // backgroundWorkerRetry
            // 
            this.backgroundWorkerRetry.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRetry_DoWork);
            this.backgroundWorkerRetry.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerRetry_RunWorkerCompleted);
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.BackColor = System.Drawing.Color.Transparent;
            this.buttonUpdate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonUpdate.BackgroundImage")));
            this.buttonUpdate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonUpdate.Enabled = false;
            this.buttonUpdate.EnabledSet = true;
            this.buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonUpdate.ForeColor = System.Drawing.Color.White;
            this.buttonUpdate.Location = new System.Drawing.Point(598, 507);
            this.buttonUpdate.Margin = new System.Windows.Forms.Padding(0);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(90, 27);
            this.buttonUpdate.TabIndex = 40;
            this.buttonUpdate.Text = "Recover";
            this.buttonUpdate.UseVisualStyleBackColor = false;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            this.buttonUpdate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConnHeadsetandUpdater_MouseDown);
            this.buttonUpdate.MouseEnter += new System.EventHandler(this.buttonUpdate_MouseEnter);
            this.buttonUpdate.MouseLeave += new System.EventHandler(this.buttonUpdate_MouseLeave);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
            this.buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonCancel.EnabledSet = true;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.ForeColor = System.Drawing.Color.White;
            this.buttonCancel.Location = new System.Drawing.Point(495, 507);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 27);
            this.buttonCancel.TabIndex = 41;
            this.buttonCancel.Text = "CANCEL";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConnHeadsetandUpdater_MouseDown);
            this.buttonCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
            this.buttonCancel.MouseLeave += new System.EventHandler(this.buttonCancel_MouseLeave);
            // 
            // ConnHeadsetandUpdater
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::LorvaVex.Properties.Resources._1_dongle;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(730, 574);
            this.Controls.Add(this.labelUpdateprogress);
            this.Controls.Add(this.progressBarupdate);
            this.Controls.Add(this.labelUpdateInfor);
            this.Controls.Add(this.labelplugdongle);
            this.Controls.Add(this.labelpoweron);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.labelPromptMessage);
            this.Controls.Add(this.labeldongletargetver);
            this.Controls.Add(this.labelDongleVer);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.buttonCancel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(12);
            this.Name = "ConnHeadsetandUpdater";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ConnHeadsetandUpdater";
            this.Load += new System.EventHandler(this.ConnHeadsetandUpdater_Load);
            this.Shown += new System.EventHandler(this.ConnHeadsetandUpdater_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConnHeadsetandUpdater_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConnHeadsetandUpdater_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.Label labelPromptMessage;
        private CustomerFirmwareUpdater.MyButton buttonUpdate;
        private CustomerFirmwareUpdater.MyButton buttonCancel;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCheckBLVer;
        private System.Windows.Forms.Label labelpoweron;
        private System.Windows.Forms.Label labelplugdongle;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCheckEEPROMData;
        private System.Windows.Forms.Label labeldongletargetver;
        private System.Windows.Forms.Label labelDongleVer;
        private System.ComponentModel.BackgroundWorker backgroundWorkerRecover;
        private System.ComponentModel.BackgroundWorker backgroundWorkerSetFlashMode;
        private System.Windows.Forms.Label labelUpdateInfor;
        private CustomProgressBar.CustomProgressBar progressBarupdate;
        private System.Windows.Forms.Label labelUpdateprogress;
        private System.ComponentModel.BackgroundWorker backgroundWorkerUnstallDriver;
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCheckDeviceVer;
        private System.ComponentModel.BackgroundWorker backgroundWorkerRetry;
    }
}
