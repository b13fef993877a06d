/*
 * Checks the rules under the jobs. DeviceListener is fed hand-built WM_DEVICECHANGE messages and
 * its events are compared with the added entries. The version-block tests rebuild App.Boot with a
 * target string ending at a chosen length and see whether recovery completes or falls back to the
 * Retry/Cancel box.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace LorvaVex.Tests
{
    /// <summary>The rules the jobs rest on.</summary>
    public class RuleTests
    {
        /// <summary>
        /// DBT_DEVNODES_CHANGED and the volume type are there to prove that Process drops other
        /// events and other record types.
        /// </summary>
        const int DBT_DEVICEARRIVAL = 0x8000, DBT_DEVICEREMOVECOMPLETE = 0x8004, DBT_DEVNODES_CHANGED = 7;
        const int DBT_DEVTYP_VOLUME = 2, DBT_DEVTYP_DEVICEINTERFACE = 5;

        /// <summary>
        /// expected indexes the added array, or is -1 for no event; the cases cover upper- and
        /// lower-case names, the second device, an unknown PID, and a wrong event or record type.
        /// </summary>
        [Theory]
        [InlineData(DBT_DEVICEARRIVAL, DBT_DEVTYP_DEVICEINTERFACE, @"\\?\USB#VID_1532&PID_051A#0001#{a5dcbf10}", 0, true)]
        [InlineData(DBT_DEVICEREMOVECOMPLETE, DBT_DEVTYP_DEVICEINTERFACE, @"\\?\usb#vid_1532&pid_051a#0001#{a5dcbf10}", 0, false)]
        [InlineData(DBT_DEVICEARRIVAL, DBT_DEVTYP_DEVICEINTERFACE, @"\\?\USB#VID_170D&PID_0100#0001#{a5dcbf10}", 1, true)]
        [InlineData(DBT_DEVICEARRIVAL, DBT_DEVTYP_DEVICEINTERFACE, @"\\?\USB#VID_1532&PID_051B#0001#{a5dcbf10}", -1, false)]
        [InlineData(DBT_DEVNODES_CHANGED, DBT_DEVTYP_DEVICEINTERFACE, @"\\?\USB#VID_1532&PID_051A#0001#{a5dcbf10}", -1, false)]
        [InlineData(DBT_DEVICEARRIVAL, DBT_DEVTYP_VOLUME, @"\\?\USB#VID_1532&PID_051A#0001#{a5dcbf10}", -1, false)]
        public void DeviceListenerReportsOnlyAddedDevicesArrivingOrLeaving(int eventType, int deviceType, string name, int expected, bool connected)
        {
            var added = new[] { new Common.VidPid("1532", "051A", false), new Common.VidPid("170D", "0100", false) };
            var listener = new DeviceListener();
            foreach (Common.VidPid vidPid in added)
                listener.AddDevice(vidPid);
            var events = new List<DeviceListenerEvent>();
            listener.RaiseDeviceEvent += (sender, e) => events.Add(e);

            // Builds a fake broadcast record, zeroed so the name ends in a terminator, with the
            // size at 0, the type at 4 and the name at 28, the dbcc_name offset after three ints
            // and a 16-byte Guid.
            IntPtr record = Marshal.AllocHGlobal(256);
            try
            {
                Marshal.Copy(new byte[256], 0, record, 256);
                Marshal.WriteInt32(record, 0, 256);
                Marshal.WriteInt32(record, 4, deviceType);
                // The encoding follows SystemDefaultCharSize so the bytes match what
                // PtrToStringAuto reads back.
                byte[] text = (Marshal.SystemDefaultCharSize == 1 ? Encoding.UTF8 : Encoding.Unicode).GetBytes(name);
                Marshal.Copy(text, 0, record + 28, text.Length);
                Message m = Message.Create(IntPtr.Zero, 0x0219, (IntPtr)eventType, record);
                listener.Process(ref m);
            }
            finally
            {
                Marshal.FreeHGlobal(record);
            }

            if (expected < 0)
                Assert.Empty(events);
            else
            {
                // Assert.Same proves the event carries the very instance that was added.
                Assert.Same(added[expected], Assert.Single(events).GetVidPid());
                Assert.Equal(connected, events[0].IsConnected());
            }
        }

        /// <summary>
        /// T1 (051A) reads an 85-byte version block and T2 (051C) a 92-byte one: a target string that
        /// ends past that length is not seen, and the Retry/Cancel box follows.
        /// </summary>
        [Theory]
        [InlineData("051C", 92, true)]
        [InlineData("051C", 93, false)]
        [InlineData("051A", 86, false)]
        public void VersionBlockIsReadToItsLength(string pid, int end, bool recovered)
        {
            string target = pid == "051C" ? App.T2Target : App.T1Target;
            // Sets the PID and swaps the T1 version text that ends at 85 for one built to end at
            // the given length in the chosen target.
            string fwver = App.Boot.Replace("pid=051A", "pid=" + pid).Replace(App.VersionEndingAt(85, App.T1Target), App.VersionEndingAt(end, target));
            using (var app = new App(fwver))
            {
                app.Until(() => App.Find("buttonUpdate").Enabled);
                app.Click("buttonUpdate");
                if (recovered)
                    app.Until(() => App.Page<FormCongratulation>() != null);
                else
                {
                    // An unseen target brings up the Retry/Cancel box, and Cancel then lands on
                    // the check-base-station prompt.
                    app.Answer("Cancel");
                    app.Until(() => App.Find("labelPromptMessage").Text == ResourceStr.checkbasestation);
                }
            }
        }
    }
}
