/*
 * Each test starts the program through App with a configuration string describing the receiver,
 * usually App.Boot or App.Normal with one field replaced. It then waits with Until, acts with
 * Click, Answer or Plug, and checks labels, button states and the static Common.NextPage.
 * RecoveryOffered and EndsOnCongratulation hold the two checks that most tests end on.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LorvaVex.Tests
{
    /// <summary>One test for each job of the program, run from its start.</summary>
    public class JobTests
    {
        /// <summary>
        /// True only when the prompt shows the recovery request and the update button is enabled;
        /// it reads controls directly, so callers run it inside app.Until or app.On.
        /// </summary>
        static bool RecoveryOffered()
        {
            return App.Find("labelPromptMessage").Text == ResourceStr.recoverreq && App.Find("buttonUpdate").Enabled;
        }

        /// <summary>
        /// Waits up to the given seconds for the congratulation page and checks NextPage before
        /// clicking Finish. It then expects the program to have ended with NextPage set to Close.
        /// </summary>
        static void EndsOnCongratulation(App app, int seconds = 30)
        {
            app.Until(() => App.Page<FormCongratulation>() != null, seconds);
            Assert.Equal(PageIndex.FormCongratulation, Common.NextPage);
            // Controls.Find with false searches only the page's direct children, and the lambda
            // returns 0 to give app.On a result.
            app.On(() => { ((Button)App.Page<FormCongratulation>().Controls.Find("buttonFinish", false)[0]).PerformClick(); return 0; });
            Assert.True(app.Ended());
            Assert.Equal(PageIndex.Close, Common.NextPage);
        }

        [Fact]
        public void StartWithoutReceiverAsksToPlugItIn()
        {
            using (var app = new App("present=0"))
            {
                Assert.Equal("ALRIFEN DONGLE RECOVERY", app.On(() => App.Page<ConnHeadsetandUpdater>().Text));
                Assert.Equal(ResourceStr.Plugdongle, app.Text("labelplugdongle"));
                Assert.Equal(Common.greendarktheme, app.On(() => App.Find("labelplugdongle").ForeColor));
                Assert.False(app.On(() => App.Find("buttonUpdate").Enabled));
            }
        }

        [Fact]
        public void BootReceiverAtStartIsCheckedThenOffersRecovery()
        {
            using (var app = new App(App.Boot))
            {
                // The button starts disabled while the boot receiver is checked, and the recovery
                // offer follows once updateInfo holds the Hope_T1 boot version.
                Assert.False(app.On(() => App.Find("buttonUpdate").Enabled));
                app.Until(() => RecoveryOffered());
                Assert.Contains("Hope_T1", Common.updateInfo.DongleblFWVer);
            }
        }

        [Fact]
        public void NormalReceiverAtStartOffersRecoveryAtOnce()
        {
            // With a normal receiver no waiting is needed, because the offer is already there on
            // the first read.
            using (var app = new App(App.Normal))
                Assert.True(app.On(() => RecoveryOffered()));
        }

        [Fact]
        public void ReceiverPluggedInWhileOpenOffersRecovery()
        {
            using (var app = new App("present=0"))
            {
                // App.Plug is static and attaches the receiver while the program is already
                // running.
                App.Plug(App.Boot);
                app.Until(() => RecoveryOffered());
            }
        }

        [Fact]
        public void BootRecoveryEndsOnCongratulationPage()
        {
            using (var app = new App(App.Boot))
            {
                app.Until(() => RecoveryOffered());
                app.Click("buttonUpdate");
                EndsOnCongratulation(app);
            }
        }

        [Fact]
        public void NormalRecoveryEndsOnCongratulationPage()
        {
            using (var app = new App(App.Normal))
            {
                app.Click("buttonUpdate");
                EndsOnCongratulation(app);
            }
        }

        [Fact]
        public void NonBlankHeaderNeedsNoRecovery()
        {
            // Replacing the blank 00 header with one starting 59 makes the program report that no
            // update is needed.
            using (var app = new App(App.Boot.Replace("eeprom=00 00", "eeprom=59 00")))
            {
                app.Until(() => App.Find("labelPromptMessage").Text == ResourceStr.noneedupdate);
                Assert.False(app.On(() => App.Find("buttonUpdate").Enabled));
            }
        }

        [Fact]
        public void BootVersionWithoutMarkerIsRefusedInRed()
        {
            using (var app = new App(App.Boot.Replace("Hope_T1 boot", "Other boot")))
            {
                app.Until(() => App.Find("labelPromptMessage").Text == ResourceStr.checkbasestation);
                Assert.Equal(Color.Red, app.On(() => App.Find("labelPromptMessage").ForeColor));
                Assert.False(app.On(() => App.Find("buttonUpdate").Enabled));
            }
        }

        [Fact]
        public void WatchdogOffersRetryThatRecoversTheReceiver()
        {
            // The receiver comes back under an id the program does not watch, so nothing returns.
            using (var app = new App(App.Boot.Replace("pid=051A", "pid=0999")))
            {
                app.Until(() => RecoveryOffered());
                app.Click("buttonUpdate");
                // Waits up to 45 seconds for the Retry/Cancel box and picks Retry; plugging
                // App.Normal afterwards lets the retried recovery reach the congratulation page.
                app.Answer("Retry", 45);
                App.Plug(App.Normal);
                EndsOnCongratulation(app, 45);
            }
        }

        [Fact]
        public void CancelEndsTheProgram()
        {
            using (var app = new App(App.Normal))
            {
                // Cancel ends the program directly, without passing through the congratulation
                // page.
                app.Click("buttonCancel");
                Assert.True(app.Ended());
                Assert.Equal(PageIndex.Close, Common.NextPage);
            }
        }

        [Fact]
        public void WindowMovesWhenDraggedAndButtonsSwapImagesOnHover()
        {
            using (var app = new App(App.Normal))
            {
                // The top-left pixel of a button's background image tells which resource image is
                // shown.
                Func<string, Color> corner = name => app.On(() => ((Bitmap)App.Find(name).BackgroundImage).GetPixel(0, 0));
                // Calls the protected Control handler by name through reflection, as if Windows
                // had raised the event.
                Action<Control, string, EventArgs> raise = (control, name, e) => app.On(() =>
                    typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e }));

                raise(app.On(() => App.Find("buttonCancel")), "OnMouseEnter", EventArgs.Empty);
                Assert.Equal(Properties.Resources.button_cancel_hover.GetPixel(0, 0), corner("buttonCancel"));
                raise(app.On(() => App.Find("buttonCancel")), "OnMouseLeave", EventArgs.Empty);
                Assert.Equal(Properties.Resources.button_cancel_normal.GetPixel(0, 0), corner("buttonCancel"));

                Form page = app.On(() => App.Page<ConnHeadsetandUpdater>());
                Point before = app.On(() => page.Location);
                // A drag from (10,10) to (60,40) must move the window by (50,30).
                raise(page, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                raise(page, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 60, 40, 0));
                Assert.Equal(new Point(before.X + 50, before.Y + 30), app.On(() => page.Location));
            }
        }

        [Fact]
        public void StopSvcStopsARunningServiceOnce()
        {
            // Plug alone, with no App running, sets the receiver together with audiosrv and other
            // as services; StopSvc then succeeds once per service and fails on a repeat.
            App.Plug(App.Normal + "\nservices=audiosrv,other");
            var device = new DeviceInterface();
            Assert.True(device.StopSvc("audiosrv"));
            Assert.False(device.StopSvc("audiosrv"));
            Assert.True(device.StopSvc("other"));
        }
    }
}
