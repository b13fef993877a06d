/*
 * Runs a recovery wizard for a wireless dongle that can show up under three USB identities: one
 * bootloader VID/PID and two normal-mode PIDs. Load checks which identity is present, and the
 * curstate field then decides both which background worker runs next and how each plug or unplug
 * event from the device listener is handled. On the bootloader path, SetFlashMode runs, then
 * CheckEEPROMData and CheckBLVer decide whether recovery is needed; pressing the button runs
 * SetFlashMode again, then Recover writes the target header and resets, CheckDeviceVer confirms
 * the new firmware, and UnstallDriver finishes, with a re-plug in STATE_UNSTALL closing the form
 * toward the congratulation page. Failures show Retry/Cancel boxes that either restart a worker or
 * call nodevice, and timer1 acts as a timeout after each reset that expects the device to come
 * back. Common.dongleconnected and Common.dongleblconnected are shared flags, written both by the
 * probes here and by the listener handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace LorvaVex
{
    public partial class ConnHeadsetandUpdater : Form
    {
        /// <summary>
        /// Normal-mode identity built from DongleVID/DonglePID; the listener handler compares
        /// incoming events against it to choose a branch.
        /// </summary>
        Common.VidPid dongleVidPid;
        /// <summary>
        /// Bootloader identity built from DongleBLVID/DongleBLPID; every flash-mode, EEPROM,
        /// version and header-write step opens the device with these values.
        /// </summary>
        Common.VidPid dongleblVidPid;
        /// <summary>
        /// Second normal-mode identity, which shares the VID but uses DonglePID2; a connect under
        /// it leads to STATE_DEVICE_T2 instead of STATE_DEVICE_T1.
        /// </summary>
        Common.VidPid dongleVidPid2;
        /// <summary>
        /// Cursor position from the last mouse press, relative to the pressed control; MouseMove
        /// subtracts it so the borderless form can be dragged.
        /// </summary>
        Point lastPoint = Point.Empty;
        /// <summary>
        /// Single wrapper shared by the UI thread and the worker threads; each step opens its own
        /// handle and closes it before returning.
        /// </summary>
        DeviceInterface device = new DeviceInterface();
        DeviceListener deviceListener = new DeviceListener();
        /// <summary>
        /// Position in the recovery sequence; it is read on worker threads and written on both UI
        /// and worker threads, and it selects what the next worker or connect event does.
        /// </summary>
        eState curstate;
        public ConnHeadsetandUpdater()
        {
            InitializeComponent();

        }

        private void ConnHeadsetandUpdater_Load(object sender, EventArgs e)
        {

            // Defaults to Close so that any exit other than a completed recovery leaves the
            // wizard; only the STATE_UNSTALL reconnect branches change it to FormCongratulation.
            Common.NextPage = PageIndex.Close;
            buttonCancel.Text = ResourceStr.Cancel;
            buttonUpdate.Text = ResourceStr.recover;
            this.Text = string.Format(ResourceStr.Title, Common.updateInfo.ProductName.ToUpper());
            labelHeader.Text = string.Format(ResourceStr.Title, Common.updateInfo.ProductName.ToUpper());
            labelHeader.ForeColor = Common.greendarktheme;
            labelplugdongle.Text = ResourceStr.Plugdongle;

            buttonUpdate.Enabled = false;
            buttonUpdate.BackgroundImage = Properties.Resources.button_update_disabled;

            // The VID/PID values are hex strings; the same strings are parsed with base 16
            // wherever OpenDev is called.
            dongleVidPid = new Common.VidPid(Common.updateInfo.DongleVID, Common.updateInfo.DonglePID, false);
            dongleVidPid2 = new Common.VidPid(Common.updateInfo.DongleVID, Common.updateInfo.DonglePID2, false);
            dongleblVidPid = new Common.VidPid(Common.updateInfo.DongleBLVID, Common.updateInfo.DongleBLPID, false);
            deviceListener.AddDevice(dongleVidPid);
            deviceListener.AddDevice(dongleblVidPid);
            deviceListener.AddDevice(dongleVidPid2);
            // Start needs the form's window handle, and WndProc forwards every message to
            // deviceListener.Process so that arrival and removal notifications reach the handler
            // subscribed below.
            deviceListener.Start(this.Handle);

            deviceListener.RaiseDeviceEvent += HandleDeviceListenerEvent;


            curstate = eState.STATE_NULL;

            // Probes the identities in priority order (bootloader, then PID, then PID2), opening
            // and closing each handle only to set the connected flags; only the first one found is
            // recorded.
            IntPtr hDev = IntPtr.Zero;
            hDev = device.OpenDev(Convert.ToUInt32(Common.updateInfo.DongleBLVID, 16), Convert.ToUInt32(Common.updateInfo.DongleBLPID, 16));
            if (hDev != IntPtr.Zero)
            {
                Common.dongleblconnected = true;
                device.CloseDev(hDev);
            }
            else
            {
                hDev = device.OpenDev(Convert.ToUInt32(Common.updateInfo.DongleVID, 16), Convert.ToUInt32(Common.updateInfo.DonglePID, 16));
                if (hDev != IntPtr.Zero)
                {
                    Common.dongleconnected = true;
                    device.CloseDev(hDev);
                }
                else
                {
                    hDev = device.OpenDev(Convert.ToUInt32(Common.updateInfo.DongleVID, 16), Convert.ToUInt32(Common.updateInfo.DonglePID2, 16));
                    if (hDev != IntPtr.Zero)
                    {
                        Common.dongleconnected = true;
                        device.CloseDev(hDev);
                    }
                }
            }

            RefreshUI();
            // A bootloader already attached starts the information check straight away; a
            // normal-mode dongle only gets the recovery prompt, and the button enabled by
            // RefreshUI starts the RESETDEVICE path.
            if (Common.dongleblconnected)
            {
                
                curstate = eState.STATE_CHECK_INFORMATION;
                if (!backgroundWorkerSetFlashMode.IsBusy)
                    backgroundWorkerSetFlashMode.RunWorkerAsync();
            }
            else if (Common.dongleconnected)
            {
                
                labelPromptMessage.Visible = true;
                labelPromptMessage.ForeColor = Common.greendarktheme;
                labelPromptMessage.Text = ResourceStr.recoverreq;
                labelUpdateInfor.Text = "";
                progressBarupdate.Visible = false;
                labelUpdateprogress.Visible = false;
                RefreshUI();

            }

        }

        /// <summary>
        /// Cancel always routes to the Close page, even if a worker is running; it is disabled
        /// while the recovery steps run.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Common.NextPage = PageIndex.Close;
            this.Close();
        }

        private void buttonCancel_MouseEnter(object sender, EventArgs e)
        {
            this.buttonCancel.BackgroundImage = Properties.Resources.button_cancel_hover;
        }

        private void buttonCancel_MouseLeave(object sender, EventArgs e)
        {
            this.buttonCancel.BackgroundImage = Properties.Resources.button_cancel_normal;
        }

        private void buttonUpdate_MouseEnter(object sender, EventArgs e)
        {
            this.buttonUpdate.BackgroundImage = Properties.Resources.button_update_hover;
        }

        private void buttonUpdate_MouseLeave(object sender, EventArgs e)
        {
            this.buttonUpdate.BackgroundImage = Properties.Resources.button_update_normal;
        }

        /// <summary>
        /// The listener sees each message before the base handler, so device-change notifications
        /// are handled while this form has a window.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            deviceListener.Process(ref m);
            base.WndProc(ref m);
        }


        /// <summary>
        /// Writes eight zero bytes at offset 0 of the bootloader device; the open fails quietly and
        /// nothing is written when no bootloader handle is available.
        /// </summary>
        private void write0data()
        {
            byte[] sendData = new byte[8];
            Array.Clear(sendData, 0, sendData.Length);
            IntPtr hDev = IntPtr.Zero;
            hDev = device.OpenDev(Convert.ToUInt32(Common.updateInfo.DongleBLVID, 16), Convert.ToUInt32(Common.updateInfo.DongleBLPID, 16));
            if (hDev != IntPtr.Zero)
            {
                device.WriteData(hDev, 0, sendData, 8);
                device.CloseDev(hDev);
            }
        }
        /// <summary>
        /// Sets button state from the connected flags, with the bootloader flag taking priority
        /// over the normal-mode flag. With the bootloader attached, Update is enabled only once
        /// Neededrecover is set. With a normal-mode dongle, Update is enabled unless a post-header
        /// reset (DongleBLRESET) is in progress. With neither attached, the plug-in hint is
        /// highlighted and Cancel is re-enabled. In the dongle branch, Update is never disabled
        /// here; other code does that.
        /// </summary>
        private void RefreshUI()
        {
            
            if (Common.dongleblconnected)
            {
                labelplugdongle.ForeColor = Common.lightgray;
                if (Common.updateInfo.Neededrecover)
                {
                    buttonUpdate.Enabled = true;
                    buttonUpdate.BackgroundImage = Properties.Resources.button_update_normal;
                }
                else
                {
                    buttonUpdate.Enabled = false;
                    buttonUpdate.BackgroundImage = Properties.Resources.button_update_disabled;
                }
            }
            else if (Common.dongleconnected)
            {
                labelplugdongle.ForeColor = Common.lightgray;
                // During DongleBLRESET the dongle reappearing is part of recovery, so the button
                // must stay disabled until CheckDeviceVer and UnstallDriver have run.
                if (curstate != eState.DongleBLRESET)
                {
                    buttonUpdate.Enabled = true;
                    buttonUpdate.BackgroundImage = Properties.Resources.button_update_normal;

                }
            }
            else
            {
                labelplugdongle.ForeColor = Common.greendarktheme;
                buttonCancel.BackgroundImage = Properties.Resources.button_cancel_normal;
                buttonCancel.Enabled = true;
            }
        }
        /// <summary>
        /// Dispatches each plug or unplug by identity and by curstate. A disconnect only clears the
        /// matching flag. Any connect turns timer1 off, which cancels the timeout started after a
        /// reset. The two normal-mode branches are the same except for which T1/T2 state they
        /// choose for CheckDeviceVer.
        /// </summary>
        private void HandleDeviceListenerEvent(object sender, DeviceListenerEvent e)
        {
            if (dongleVidPid == e.GetVidPid())
            {
                if (!e.IsConnected())
                {
                    Common.dongleconnected = false;
                }
                else
                {
                    Common.dongleconnected = true;
                    timer1.Enabled = false; 
                    // After the header write and reset, the dongle reappearing in normal mode
                    // means new firmware is running; the one-second pause gives it time before
                    // CheckDeviceVer opens it.
                    if (curstate == eState.DongleBLRESET)
                    {
                        Thread.Sleep(1000);
                        curstate = eState.STATE_DEVICE_T1;
                        if (!backgroundWorkerCheckDeviceVer.IsBusy)
                            backgroundWorkerCheckDeviceVer.RunWorkerAsync();
                    }
                    else if (curstate == eState.STATE_UNSTALL)
                    {
                        // Reaching STATE_UNSTALL and then seeing the dongle again is the success
                        // condition: the bar is completed, NextPage is set to the congratulation
                        // page, and the form closes after a short pause. DoEvents lets the 100%
                        // paint before the sleep.
                        progressBarupdate.Value = 100;
                        labelUpdateprogress.Text = "100%";
                        Thread.Sleep(500);
                        curstate = eState.STATE_NULL;

                        Common.IsExiting = false;
                        Common.NextPage = PageIndex.FormCongratulation;
                        Application.DoEvents();
                        Thread.Sleep(1000);
                        Close();
                    }
                    else if (curstate == eState.RESETDEVICE)
                    {
                        curstate = eState.RESETDEVICE_COMPLETE;
                    }
                    else if (curstate == eState.STATE_NULL)
                    {
                        labelPromptMessage.Visible = true;
                        labelPromptMessage.ForeColor = Common.greendarktheme;
                        labelPromptMessage.Text = ResourceStr.recoverreq;
                        labelUpdateInfor.Text = "";
                        progressBarupdate.Visible = false;
                        labelUpdateprogress.Visible = false;
                        RefreshUI();
                    }
                }
            }
            else if (dongleblVidPid == e.GetVidPid())
            {
                if (!e.IsConnected())
                {
                    Common.dongleblconnected = false;
                }
                else
                {
                    Common.dongleblconnected = true;
                    timer1.Enabled = false;
                    if (curstate == eState.STATE_NULL)
                    {
                        Thread.Sleep(1000);
                        curstate = eState.STATE_CHECK_INFORMATION;
                        if (!backgroundWorkerSetFlashMode.IsBusy)
                            backgroundWorkerSetFlashMode.RunWorkerAsync();
                    }
                    else if (curstate == eState.STATE_CHECK_INFORMATION)
                    {
                        // DongleblFWVer is the text read by CheckBLVer; either marker string flags
                        // the dongle as needing recovery.
                        if (Common.updateInfo.DongleblFWVer.Contains("Hope_T1") || Common.updateInfo.DongleblFWVer.Contains("Hope_T2"))
                        {
                            Common.updateInfo.Neededrecover = true;
                            labelPromptMessage.Visible = true;
                            labelPromptMessage.ForeColor = Common.greendarktheme;
                            labelPromptMessage.Text = ResourceStr.recoverreq;
                            labelUpdateInfor.Text = "";
                            progressBarupdate.Visible = false;
                            labelUpdateprogress.Visible = false;
                            RefreshUI();
                        }
                    }
                }
            }
            else if (dongleVidPid2 == e.GetVidPid())
            {
                if (!e.IsConnected())
                {
                    Common.dongleconnected = false;
                }
                else
                {
                    Common.dongleconnected = true;
                    timer1.Enabled = false;
                    if (curstate == eState.DongleBLRESET)
                    {
                        Thread.Sleep(1000);
                        curstate = eState.STATE_DEVICE_T2;
                        if (!backgroundWorkerCheckDeviceVer.IsBusy)
                            backgroundWorkerCheckDeviceVer.RunWorkerAsync();
                    }
                    else if (curstate == eState.STATE_UNSTALL)
                    {
                        progressBarupdate.Value = 100;
                        labelUpdateprogress.Text = "100%";

                        Thread.Sleep(500);
                        curstate = eState.STATE_NULL;
                        Common.IsExiting = false;
                        Common.NextPage = PageIndex.FormCongratulation;
                        Application.DoEvents();
                        Thread.Sleep(1000);
                        Close();
                    }
                    else if (curstate == eState.RESETDEVICE)
                    {
                        curstate = eState.RESETDEVICE_COMPLETE;
                    }
                    else if (curstate == eState.STATE_NULL)
                    {
                        labelPromptMessage.Visible = true;
                        labelPromptMessage.ForeColor = Common.greendarktheme;
                        labelPromptMessage.Text = ResourceStr.recoverreq;
                        labelUpdateInfor.Text = "";
                        progressBarupdate.Visible = false;
                        labelUpdateprogress.Visible = false;
                        RefreshUI();
                    }
                }
            }
        }

        /// <summary>
        /// Waits for the bootloader for up to five attempts one second apart (about four seconds),
        /// then reads an 0x12-byte version block with command 0x3D. Result 0 means it never opened,
        /// 2 means the read failed, and 1 means DongleblFWVer holds the decoded bytes.
        /// </summary>
        private void backgroundWorkerCheckBLVer_DoWork(object sender, DoWorkEventArgs e)
        {
            Common.updateInfo.AllZero = true;
            int wait_time = 0;
            IntPtr hInDev = IntPtr.Zero;
            while (true)
            {
                wait_time++;
                hInDev = device.OpenDev(Convert.ToUInt32(Common.updateInfo.DongleBLVID, 16), Convert.ToUInt32(Common.updateInfo.DongleBLPID, 16));


                if (hInDev != IntPtr.Zero)
                    break;
                else
                {
                    if (wait_time == 5)
                    {
                        e.Result = 0; return;
                    }
                    Thread.Sleep(1000);
                }
            }
            const byte FW_HEAD_SIZE = 0x12;
            byte[] recvData = new byte[FW_HEAD_SIZE];
            string DongleFWVer = "";
            if (!device.GetFWVer(hInDev, 0x3D, recvData))
            {
                device.CloseDev(hInDev);
                e.Result = 2;
                return;
            }
            device.CloseDev(hInDev);

            // Encoding.Default decodes with the system's ANSI code page, and any trailing zero
            // bytes remain as NUL characters, which is why the callers use Contains rather than
            // equality.
            DongleFWVer = Encoding.Default.GetString(recvData);

            Common.updateInfo.DongleblFWVer = DongleFWVer;
            e.Result = 1;

        }

        /// <summary>
        /// On a matching bootloader version the device is reset and timer1 is started; the
        /// bootloader's reconnect in STATE_CHECK_INFORMATION then flags the recovery and stops the
        /// timer. A non-matching version ends with the base-station message. Retry after a failed
        /// read sets STATE_NULL before resetting, so the reconnect reruns SetFlashMode from the
        /// beginning.
        /// </summary>
        private void backgroundWorkerCheckBLVer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int result = Convert.ToInt32(e.Result);
            if (result == 1)
            {
                if (Common.updateInfo.DongleblFWVer.Contains("Hope_T1") || Common.updateInfo.DongleblFWVer.Contains("Hope_T2"))
                {
                    IntPtr hInDev = IntPtr.Zero;
                    hInDev = device.OpenDev(Convert.ToUInt32(Common.updateInfo.DongleBLVID, 16), Convert.ToUInt32(Common.updateInfo.DongleBLPID, 16));
                    // If the bootloader cannot be opened here, the method returns with no message
                    // and no timer, leaving the UI as it was.
                    if (hInDev == IntPtr.Zero)
                        return;
                    device.ResetDevice(hInDev);
                    device.CloseDev(hInDev);
                    timer1.Enabled = true;
                }
                else
                {
                    nodevice(ResourceStr.checkbasestation);
                }
            }
            else if (result == 2)
            {
                if (MessageBox.Show(ResourceStr.checkverfail, "Recovery Failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
                {
                    curstate = eState.STATE_NULL;
                    IntPtr hInDev = IntPtr.Zero;
                    hInDev = device.OpenDev(Convert.ToUInt32(Common.updateInfo.DongleBLVID, 16), Convert.ToUInt32(Common.updateInfo.DongleBLPID, 16));
                    if (hInDev == IntPtr.Zero)
                        return;
                    device.ResetDevice(hInDev);
                    device.CloseDev(hInDev);
                }
                else
                {
                    nodevice(ResourceStr.checkverfail);
                    
                }
            }
            else
            {
                
                // Result 0 (not found) retries from flash mode rather than from the version read,
                // because the device has to be put back into flash mode first.
                if (MessageBox.Show(ResourceStr.checkbasestation, "Recovery Failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
                {
                    backgroundWorkerSetFlashMode.RunWorkerAsync();
                }
                else
                {
                    nodevice(ResourceStr.checkbasestation);
                }
            }
            return;

        }
        /// <summary>
        /// Common failure exit: it returns to STATE_NULL, shows the message in red, hides the
        /// progress UI and clears the bootloader flag, so RefreshUI then sees only the normal-mode
        /// flag or no device. The next connect event in STATE_NULL starts the flow again.
        /// </summary>
        private void nodevice(string shownmessage)
        {
            buttonCancel.Enabled = true;
            buttonCancel.BackgroundImage = Properties.Resources.button_cancel_normal;
            curstate = eState.STATE_NULL;
            labelPromptMessage.Visible = true;
            labelPromptMessage.Text = shownmessage;
            labelUpdateInfor.Visible = false;
            labelPromptMessage.ForeColor = Color.Red;
            progressBarupdate.Visible = false;
            labelUpdateprogress.Visible = false;
            Common.dongleblconnected = false;
            RefreshUI();
        }

        /// <summary>
        /// Disables both buttons and repaints at once, before any worker starts, so a second click
        /// cannot start a second run. Also called with null arguments by the retry worker, so it
        /// must not use sender or e.
        /// </summary>
        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            buttonCancel.Enabled = false;
            buttonCancel.BackgroundImage = Properties.Resources.button_cancel_disabled;
            buttonUpdate.Enabled = false;
            buttonUpdate.BackgroundImage = Properties.Resources.button_update_disabled;
            this.Refresh();
            // With the bootloader attached, recovery writes the header after flash mode is set.
            // With only a normal-mode dongle, it resets the device and leaves the rest to the
            // UnstallDriver worker's else branch.
            if (Common.dongleblconnected)
            {
                curstate = eState.STATE_RECOVER;
                if (!backgroundWorkerSetFlashMode.IsBusy)
                    backgroundWorkerSetFlashMode.RunWorkerAsync();


            }
            else if (Common.dongleconnected)
            {
                curstate = eState.RESETDEVICE;
                IntPtr hInDev = IntPtr.Zero;
                hInDev = device.OpenDev(Convert.ToUInt32(Common.updateInfo.DongleVID, 16), Convert.ToUInt32(Common.updateInfo.DonglePID, 16));
                if (hInDev == IntPtr.Zero)
                {
                    
                    hInDev = device.OpenDev(Convert.ToUInt32(Common.updateInfo.DongleVID, 16), Convert.ToUInt32(Common.updateInfo.DonglePID2, 16));
                    if (hInDev == IntPtr.Zero)
                        return;
                }
                device.ResetDevice(hInDev);
                device.CloseDev(hInDev);
                // Starts the 30-second timeout; a reconnect of the dongle stops it, and otherwise
                // timer1_Tick reports failure and offers a retry.
                timer1.Enabled = true;
                if (!backgroundWorkerUnstallDriver.IsBusy)
                    backgroundWorkerUnstallDriver.RunWorkerAsync();
            }
        }

        private void ConnHeadsetandUpdater_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (lastPoint.IsEmpty)
                    lastPoint = new Point(e.X, e.Y);
                else
                {
                    lastPoint.X = e.X;
                    lastPoint.Y = e.Y;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The handler is shared by the form and several child controls; mouse capture keeps e
        /// relative to the control that received the press, so the difference from lastPoint is the
        /// drag distance.
        /// </summary>
        private void ConnHeadsetandUpdater_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Left += e.X - lastPoint.X;
                this.Top += e.Y - lastPoint.Y;
            }
        }

        private void ConnHeadsetandUpdater_Shown(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Unlike the other waits, it sleeps before each attempt, so a missing bootloader costs
        /// about five seconds. It reads eight bytes at offset 0 and sets AllZero to whether they
        /// match TargetZeroHeader byte for byte. Result 1 means the read succeeded, 2 means the
        /// read failed, and the preset 0 means the device never opened.
        /// </summary>
        private void backgroundWorkerCheckEEPROMData_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = 0;
            Common.updateInfo.AllZero = true;
            int wait_time = 0;
            IntPtr hInDev = IntPtr.Zero;
           
            while (true)
            {
                Thread.Sleep(1000);
                wait_time++;
                hInDev = device.OpenDev(Convert.ToUInt32(Common.updateInfo.DongleBLVID, 16), Convert.ToUInt32(Common.updateInfo.DongleBLPID, 16));

                if (hInDev == IntPtr.Zero)
                {
                    if (wait_time == 5)
                        return;
                }
                else
                    break;
                
            }

            // Always true here: the loop only exits with an open handle, and the early return
            // already handled the case where it never opened.
            if (hInDev != IntPtr.Zero)
            {
                byte[] recvData = new byte[8];
                if (device.ReadData(hInDev, 0, recvData, 8))
                {
                    Common.updateInfo.AllZero = Common.updateInfo.TargetZeroHeader.SequenceEqual(recvData);

                    device.CloseDev(hInDev);
                    e.Result = 1;
                }
                else
                {
                    device.CloseDev(hInDev);
                    e.Result = 2;
                }
            }
        }
        /// <summary>
        /// A header matching TargetZeroHeader leads to the bootloader version check. Any other
        /// header means no update is needed, and the wizard stops with only Cancel enabled.
        /// </summary>
        private void backgroundWorkerCheckEEPROMData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int result = Convert.ToInt32(e.Result);
            if (result == 1)
            {
                if (Common.updateInfo.AllZero)
                {
                    
                    if (!backgroundWorkerCheckBLVer.IsBusy)
                        backgroundWorkerCheckBLVer.RunWorkerAsync();
                }
                else
                {
                    curstate = eState.STATE_NULL;
                    labelPromptMessage.Visible = true;
                    buttonUpdate.Enabled = false;
                    buttonUpdate.BackgroundImage = Properties.Resources.button_update_disabled;
                    buttonCancel.Enabled = true;
                    buttonCancel.BackgroundImage = Properties.Resources.button_cancel_normal;
                    labelPromptMessage.ForeColor = Common.greendarktheme;
                    labelPromptMessage.Text = ResourceStr.noneedupdate;
                    labelUpdateInfor.Text = "";
                    progressBarupdate.Visible = false;
                    labelUpdateprogress.Visible = false;
                }
            }
            else if (result == 2)
            {
                if (MessageBox.Show(ResourceStr.donglefail, "Recovery Failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
                {
                    // Retry reruns this same read directly, without setting flash mode again.
                    backgroundWorkerCheckEEPROMData.RunWorkerAsync();
                }
                else
                {
                    nodevice(ResourceStr.donglefail);
                    
                }
                return;
            }
            else
            {
             
                if (MessageBox.Show(ResourceStr.checkbasestation, "Recovery Failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
                {
                    backgroundWorkerSetFlashMode.RunWorkerAsync();
                }
                else
                {
                    nodevice(ResourceStr.checkbasestation);
                }
                
            }

        }


        /// <summary>
        /// Opens the bootloader with five attempts one second apart, then runs setpinmux,
        /// SetsmDataStep1 and SetsmDataStep2 in order, reporting 5, 10 and 15 percent. Result 1 is
        /// set only when all three succeed. Every other outcome leaves Result 0 or unset;
        /// Convert.ToInt32 turns an unset null into 0, so the completion shows the same retry
        /// dialog.
        /// </summary>
        private void backgroundWorkerSetFlashMode_DoWork(object sender, DoWorkEventArgs e)
        {
            // In STATE_RECOVER, progress 0 with a message makes ProgressChanged show the progress
            // UI. In the check path AllZero is reset so the EEPROM read that follows sets it
            // again.
            if (curstate == eState.STATE_RECOVER)
                backgroundWorkerSetFlashMode.ReportProgress(0, ResourceStr.recoveree);
            else
                Common.updateInfo.AllZero = true;
            int wait_time = 0;
            IntPtr hInDev = IntPtr.Zero;
            while (true)
            {
                wait_time++;
                hInDev = device.OpenDev(Convert.ToUInt32(Common.updateInfo.DongleBLVID, 16), Convert.ToUInt32(Common.updateInfo.DongleBLPID, 16));

                if (hInDev == IntPtr.Zero)
                {
                    if (wait_time == 5)
                    {

                        e.Result = 0; return;
                    }
                    Thread.Sleep(1000);
                }
                else
                    break;
            }
            if (hInDev != IntPtr.Zero)
            { 
            
            if (device.setpinmux(hInDev))
            {

           
            {
                // The 100 ms pauses space out the steps sent to the device; each step runs only if
                // the previous one returned true.
                backgroundWorkerSetFlashMode.ReportProgress(5);
                Thread.Sleep(100);

                if (device.SetsmDataStep1(hInDev))
                {

                    backgroundWorkerSetFlashMode.ReportProgress(10);
                    Thread.Sleep(100);

                    if (device.SetsmDataStep2(hInDev))
                    {

                        backgroundWorkerSetFlashMode.ReportProgress(15);

                        device.CloseDev(hInDev);
                        e.Result = 1;
                        return;
                    }
                    
                    
                }
            }
            }
            device.CloseDev(hInDev);
            
            }
        }

        /// <summary>
        /// Progress 0 carries the status text in UserState and switches the prompt to the
        /// do-not-unplug message; every report then moves the bar and the percentage label.
        /// </summary>
        private void backgroundWorkerSetFlashMode_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 0)
            {
                labelUpdateInfor.Text = e.UserState.ToString();
                labelUpdateInfor.Visible = true;
               
                progressBarupdate.Visible = true;
                labelUpdateprogress.Visible = true;
                labelPromptMessage.Text = ResourceStr.Nounplug;
                labelPromptMessage.ForeColor = Common.greendarktheme;
            }
            progressBarupdate.Value = e.ProgressPercentage;
            this.labelUpdateprogress.Text = e.ProgressPercentage.ToString() + "%";
        }
        /// <summary>
        /// Uses curstate to decide what flash mode was for: in STATE_CHECK_INFORMATION it reads the
        /// EEPROM header, and in STATE_RECOVER it writes the target header. Any other state does
        /// nothing on success.
        /// </summary>
        private void backgroundWorkerSetFlashMode_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int result = Convert.ToInt32(e.Result);
            if (result == 1)
            {
                if (curstate == eState.STATE_CHECK_INFORMATION)
                {
                    if (!backgroundWorkerCheckEEPROMData.IsBusy)
                        backgroundWorkerCheckEEPROMData.RunWorkerAsync();
                    
                }
                else if (curstate == eState.STATE_RECOVER)
                {
                    if (!backgroundWorkerRecover.IsBusy)
                        backgroundWorkerRecover.RunWorkerAsync();
                    
                }
            }
            else
            {
                if (MessageBox.Show(ResourceStr.checkbasestation, "Recovery Failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
                {
                    backgroundWorkerSetFlashMode.RunWorkerAsync();
                }
                else
                {
                    nodevice(ResourceStr.checkbasestation);
                }
            }
        }

        /// <summary>
        /// Writes TargetHeader at offset 0 of the bootloader device, with its length cast to
        /// ushort, and reports 20% on success. Result stays 0 if the open or the write fails.
        /// </summary>
        private void backgroundWorkerRecover_DoWork(object sender, DoWorkEventArgs e)
        {

            e.Result = 0;
            IntPtr hInDev = IntPtr.Zero;
            hInDev = device.OpenDev(Convert.ToUInt32(Common.updateInfo.DongleBLVID, 16), Convert.ToUInt32(Common.updateInfo.DongleBLPID, 16));
            if (hInDev != IntPtr.Zero)
            {
                byte[] sendData = Common.updateInfo.TargetHeader;
                if (device.WriteData(hInDev, 0, sendData, (ushort)sendData.Length))
                {


                    backgroundWorkerRecover.ReportProgress(20);
                    device.CloseDev(hInDev);
                    e.Result = 1;
                    return;
                }
                device.CloseDev(hInDev);
            }

        }
        /// <summary>
        /// After a successful write it enters DongleBLRESET, starts the timeout and resets the
        /// bootloader; the dongle's reconnect in normal mode then moves to STATE_DEVICE_T1 or T2.
        /// The timer starts before the open, so a failed open still ends in the timeout dialog.
        /// </summary>
        private void backgroundWorkerRecover_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int result = Convert.ToInt32(e.Result);
            if (result == 1)
            {
                curstate = eState.DongleBLRESET;
                IntPtr hInDev = IntPtr.Zero;
                timer1.Enabled = true;
                hInDev = device.OpenDev(Convert.ToUInt32(Common.updateInfo.DongleBLVID, 16), Convert.ToUInt32(Common.updateInfo.DongleBLPID, 16));
                if (hInDev == IntPtr.Zero)
                    return;
                device.ResetDevice(hInDev);
                device.CloseDev(hInDev);
            }
            else
            {
                
                if (MessageBox.Show(ResourceStr.checkbasestation, "Recovery Failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
                {
                    backgroundWorkerSetFlashMode.RunWorkerAsync();
                }
                else
                {
                    nodevice(ResourceStr.checkbasestation);
                }
            }


        }
        /// <summary>
        /// Same display handling as the flash-mode progress; this worker only reports 20, so the
        /// first branch does not run for it.
        /// </summary>
        private void backgroundWorkerRecover_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 0)
            {
                labelUpdateInfor.Text = e.UserState.ToString();
                labelUpdateInfor.Visible = true;
                progressBarupdate.Visible = true;
                labelUpdateprogress.Visible = true;
                labelPromptMessage.Text = ResourceStr.Nounplug;
                labelPromptMessage.ForeColor = Common.greendarktheme;
            }
            progressBarupdate.Value = e.ProgressPercentage;
            this.labelUpdateprogress.Text = e.ProgressPercentage.ToString() + "%";
        }

        /// <summary>
        /// Runs on its own thread. It tries UnstallDriver up to three times and stops at the first
        /// success, then always calls ReEnumerationDevice three times, 200 ms apart, whether or not
        /// the uninstall succeeded.
        /// </summary>
        public void UnstallDriver()
        {
            int num = 3;

            while (num > 0)
            {
                num--;
                if (device.UnstallDriver())
                    break;
            }
            num = 3;
            while (num > 0)
            {
                num--;
                Thread.Sleep(200);
                device.ReEnumerationDevice();
            }
        }
        /// <summary>
        /// Result is always 1; only curstate tells the completion handler what happened. It reports
        /// progress every 300 ms, but only while the dongle is flagged as connected. The event
        /// handler closes the form as soon as the dongle reconnects in STATE_UNSTALL, so running to
        /// the end of the loop means that did not happen.
        /// </summary>
        private void backgroundWorkerUnstallDriver_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = 1;
            int delaycount;
            // After the version check, progress runs from 50 up to 99: 49 steps of 300 ms, about
            // 14.7 seconds, for the uninstall thread and the reconnect.
            if (curstate == eState.STATE_DEVICE_T1 || curstate == eState.STATE_DEVICE_T2)
            {
                delaycount = 50;
                curstate = eState.STATE_UNSTALL;
                backgroundWorkerUnstallDriver.ReportProgress(delaycount, ResourceStr.recoveree);
                Thread unstalldriver = new Thread(new ThreadStart(UnstallDriver));
                unstalldriver.Start();
                while (delaycount < 99)
                {
                    Thread.Sleep(300);
                    delaycount++;
                    if(Common.dongleconnected)
                        backgroundWorkerUnstallDriver.ReportProgress(delaycount);
                }
            }
            else
            {
                backgroundWorkerUnstallDriver.ReportProgress(0, ResourceStr.recoveree);
                int delaycount2 = 0;
                int unstallflag = 0;
                while (delaycount2 < 99)
                {
                    Thread.Sleep(300);
                    delaycount2++;
                    if(Common.dongleconnected)
                        backgroundWorkerUnstallDriver.ReportProgress(delaycount2);
                    if (curstate == eState.RESETDEVICE_COMPLETE)
                    {
                        if(Common.dongleconnected)
                        unstallflag++;
                        if (Common.dongleconnected && unstallflag == 20)
                        {
                                curstate = eState.STATE_UNSTALL;
                                backgroundWorkerUnstallDriver.ReportProgress(delaycount2, ResourceStr.recoveree);
                                Thread unstalldriver = new Thread(new ThreadStart(UnstallDriver));
                                unstalldriver.Start();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Still in STATE_UNSTALL means the dongle did not reappear before the progress loop ended,
        /// so the user is told to re-plug; both dialog branches show the same prompt. Still in
        /// RESETDEVICE_COMPLETE means removal never started, and the message depends on whether the
        /// dongle is present. In any other state nothing is shown.
        /// </summary>
        private void backgroundWorkerUnstallDriver_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (curstate == eState.STATE_UNSTALL)
            {
                if (MessageBox.Show(ResourceStr.replug, "Recovery Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation) == DialogResult.OK)
                {
                    labelPromptMessage.Text = ResourceStr.replug;
                    labelPromptMessage.ForeColor = Common.greendarktheme;
                }
                else
                {
                    labelPromptMessage.Text = ResourceStr.replug;
                    labelPromptMessage.ForeColor = Common.greendarktheme;
                }

            }
            else if (curstate == eState.RESETDEVICE_COMPLETE)
            {
                
                if (Common.dongleconnected)
                {
                    curstate = eState.STATE_NULL;
                    if (MessageBox.Show(ResourceStr.donglefail, "Recovery Failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
                    {
                        backgroundWorkerRetry.RunWorkerAsync();
                    }
                    else
                    {
                        nodevice(ResourceStr.donglefail);
                    }
                    
                }
                else
                {
                    curstate = eState.STATE_NULL;
                    
                    if (MessageBox.Show(ResourceStr.checkbasestation, "Recovery Failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
                    {
                        backgroundWorkerRetry.RunWorkerAsync();
                    }
                    else
                    {
                        nodevice(ResourceStr.checkbasestation);
                    }
                    
                }
            }
          
        }

        /// <summary>
        /// Progress 0 comes only from the normal-mode path's start message; the version-checked
        /// path starts with 50, so its message arrives without the first-branch display setup.
        /// </summary>
        private void backgroundWorkerUnstallDriver_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 0)
            {
                labelUpdateInfor.Text = e.UserState.ToString();
                labelUpdateInfor.Visible = true;
                progressBarupdate.Visible = true;
                labelUpdateprogress.Visible = true;
                labelPromptMessage.Text = ResourceStr.Nounplug;
                labelPromptMessage.ForeColor = Common.greendarktheme;
            }
            progressBarupdate.Value = e.ProgressPercentage;
            this.labelUpdateprogress.Text = e.ProgressPercentage.ToString() + "%";
        }

        /// <summary>
        /// Fires 30 seconds after a reset if no connect event stopped it. It disables itself first
        /// so the failure dialog appears only once, and it returns to STATE_NULL so a late
        /// reconnect is treated as a new device.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            curstate = eState.STATE_NULL;
            if (MessageBox.Show(ResourceStr.checkbasestation, "Recovery Failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
            {
                backgroundWorkerRetry.RunWorkerAsync();
            }
            else
            {
                nodevice(ResourceStr.checkbasestation);
            }
        }

        /// <summary>
        /// Waits up to five attempts a second apart for the dongle under the PID chosen by
        /// curstate, then reads the version in 18-byte chunks. For T2, readsize is 18*5+2 = 92,
        /// which gives 92/18+1 = 6 reads at offsets 0 to 90. For T1, readsize is 18*4+13 = 85,
        /// which gives 5 reads at offsets 0 to 72; 90 decoded characters are cut to 85. Progress
        /// goes 25, 30, and so on.
        /// </summary>
        private void backgroundWorkerCheckDeviceVer_DoWork(object sender, DoWorkEventArgs e)
        {
            Common.updateInfo.AllZero = true;
            int wait_time = 0;
            IntPtr hInDev = IntPtr.Zero;
            int readsize = 0;
            while (true)
            {
                wait_time++;
                if (curstate == eState.STATE_DEVICE_T2)
                {
                    readsize = 18 * 5 + 2;
                    backgroundWorkerCheckDeviceVer.ReportProgress(25);
                    hInDev = device.OpenDev(Convert.ToUInt32(Common.updateInfo.DongleVID, 16), Convert.ToUInt32(Common.updateInfo.DonglePID2, 16));
                }
                else
                {
                    readsize = 18 * 4 + 13;
                    backgroundWorkerCheckDeviceVer.ReportProgress(25);
                    hInDev = device.OpenDev(Convert.ToUInt32(Common.updateInfo.DongleVID, 16), Convert.ToUInt32(Common.updateInfo.DonglePID, 16));
                }

                if (hInDev != IntPtr.Zero)
                    break;
                else
                {
                    if (wait_time == 5)
                    {
                        e.Result = 0; return;
                    }
                    Thread.Sleep(1000);
                }
            }


            byte[] recvData = new byte[0x12];
            string DongleFWVer = "";
            // The offset is passed as a byte through Convert.ToByte, so i*18 must stay at 255 or
            // below; the largest used here is 90.
            for (int i = 0; i < (readsize / 0x12 + 1); i++)
            {

                if (!device.GetFWVer(hInDev, Convert.ToByte(i * 18), recvData))
                {
                    device.CloseDev(hInDev);
                    e.Result = 2;
                    return;
                }




                backgroundWorkerCheckDeviceVer.ReportProgress(25 + i * 5);
                Thread.Sleep(200);
                DongleFWVer = DongleFWVer + Encoding.Default.GetString(recvData);
            }
            device.CloseDev(hInDev);
            // Decoded text shorter than readsize counts as a failed read (result 2) rather than a
            // partial version.
            if (DongleFWVer.Length >= readsize)
                DongleFWVer = DongleFWVer.Substring(0, readsize);
            else
            {
                e.Result = 2;
                return;
            }

            Common.updateInfo.DongleFWVer = DongleFWVer;
            e.Result = 1;
        }
        private void backgroundWorkerCheckDeviceVer_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBarupdate.Value = e.ProgressPercentage;
            this.labelUpdateprogress.Text = e.ProgressPercentage.ToString() + "%";
        }
        /// <summary>
        /// A version string that contains either target string means the new firmware is running,
        /// and the driver removal follows. A mismatch and a failed read both offer Retry, which
        /// reruns this check while curstate still holds the T1/T2 state.
        /// </summary>
        private void backgroundWorkerCheckDeviceVer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
           int  result = Convert.ToInt32(e.Result);
           if (result == 1)
           {
               if (Common.updateInfo.DongleFWVer.Contains(Common.updateInfo.strTargetFWVer) || Common.updateInfo.DongleFWVer.Contains(Common.updateInfo.strTargetFWVer2))
                   backgroundWorkerUnstallDriver.RunWorkerAsync();
               else
               {
                   if (MessageBox.Show(ResourceStr.checkbasestation, "Recovery Failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
                   {

                       backgroundWorkerCheckDeviceVer.RunWorkerAsync();
                   }
                   else
                   {
                       nodevice(ResourceStr.checkbasestation);
                   }
               }
           }
           else
           {

               if (MessageBox.Show(ResourceStr.checkbasestation, "Recovery Failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
               {
                  
                  
                   backgroundWorkerCheckDeviceVer.RunWorkerAsync();
               }
               else
               {
                   nodevice(ResourceStr.checkbasestation);
               }
           }
        }

        /// <summary>
        /// Looks for the dongle again in order (bootloader, then PID, then PID2), each with five
        /// attempts 500 ms apart. It sets the matching connected flag on the first one found and
        /// returns result 1; if all three fail, result is 0.
        /// </summary>
        private void backgroundWorkerRetry_DoWork(object sender, DoWorkEventArgs e)
        {
            int wait_time = 0;
            IntPtr hInDev = IntPtr.Zero;
            while (true)
            {
                wait_time++;
                hInDev = device.OpenDev(Convert.ToUInt32(Common.updateInfo.DongleBLVID, 16), Convert.ToUInt32(Common.updateInfo.DongleBLPID, 16));

                if (hInDev == IntPtr.Zero)
                {
                    if (wait_time == 5)
                    {
                        break;
                    }
                    Thread.Sleep(500);
                }
                else
                {
                    Common.dongleblconnected = true;
                    device.CloseDev(hInDev);
                    e.Result = 1;
                    return;
                }
            }
            wait_time = 0;
            while (true)
            {
                wait_time++;
                hInDev = device.OpenDev(Convert.ToUInt32(Common.updateInfo.DongleVID, 16), Convert.ToUInt32(Common.updateInfo.DonglePID, 16));

                if (hInDev == IntPtr.Zero)
                {
                    if (wait_time == 5)
                    {
                        break;
                    }
                    Thread.Sleep(500);
                }
                else
                {
                    Common.dongleconnected = true;
                    device.CloseDev(hInDev);
                    e.Result = 1;
                    return;
                }
            }
                
                wait_time = 0;
                while (true)
                {
                    wait_time++;
                    
                        hInDev = device.OpenDev(Convert.ToUInt32(Common.updateInfo.DongleVID, 16), Convert.ToUInt32(Common.updateInfo.DonglePID2, 16));
                    
                    if (hInDev == IntPtr.Zero)
                    {
                        if (wait_time == 5)
                        {
                            break;
                        }
                        Thread.Sleep(500);
                    }
                    else
                    {
                        Common.dongleconnected = true;
                        device.CloseDev(hInDev);
                        e.Result = 1;
                        return;
                    }
            }
            e.Result = 0;
        }

        /// <summary>
        /// When a device is found, it reruns the button's recovery logic, and that logic picks the
        /// bootloader or normal-mode path from the flags just set. Otherwise it keeps offering
        /// retries until the user cancels.
        /// </summary>
        private void backgroundWorkerRetry_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int result = Convert.ToInt32(e.Result);

           
            
            if (result == 1)
            {
            buttonUpdate_Click(null, null);
            }
           
            else
            {
                curstate = eState.STATE_NULL;
                if (MessageBox.Show(ResourceStr.checkbasestation, "Recovery Failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
                {
                    backgroundWorkerRetry.RunWorkerAsync();
                }
                else
                {
                    nodevice(ResourceStr.checkbasestation);
                }
            }

        }
    }
}
