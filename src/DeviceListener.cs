/*
 * Start must run first with a window handle whose messages are then passed to Process. Process
 * keeps only device-interface arrivals and removals, takes the VID and PID from the interface
 * name, and raises an event for each added entry that matches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LorvaVex
{
    /// <summary>
    /// Watches for the added devices: Start registers the window for device-interface
    /// notifications, and Process turns each WM_DEVICECHANGE arrival or removal of an added
    /// VID/PID into a RaiseDeviceEvent carrying that very VidPid instance.
    /// </summary>
    public class DeviceListener
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private const int DBT_DEVTYP_DEVICEINTERFACE = 5;
        private const int DEVICE_NOTIFY_ALL_INTERFACE_CLASSES = 4;

        /// <summary>
        /// dbcc_name stands for the first character of a variable-length name, and Process reads
        /// the text starting at its offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct DEV_BROADCAST_DEVICEINTERFACE
        {
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
            public Guid dbcc_classguid;
            public short dbcc_name;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, ref DEV_BROADCAST_DEVICEINTERFACE NotificationFilter, int Flags);

        /// <summary>
        /// IgnoreCase lets lowercase names match, and the lazy .*? takes the first PID after the
        /// VID.
        /// </summary>
        private static readonly Regex idPattern = new Regex(@"VID_([0-9A-F]{4}).*?PID_([0-9A-F]{4})", RegexOptions.IgnoreCase);
        /// <summary>
        /// Duplicates are kept, and each matching entry raises its own event.
        /// </summary>
        private readonly List<Common.VidPid> devices = new List<Common.VidPid>();

        public event EventHandler<DeviceListenerEvent> RaiseDeviceEvent;

        public void AddDevice(Common.VidPid vidPid)
        {
            devices.Add(vidPid);
        }

        public void Start(IntPtr windowHandle)
        {
            DEV_BROADCAST_DEVICEINTERFACE filter = new DEV_BROADCAST_DEVICEINTERFACE();
            filter.dbcc_size = Marshal.SizeOf(filter);
            filter.dbcc_devicetype = DBT_DEVTYP_DEVICEINTERFACE;
            // With this flag the class GUID in the filter is ignored, so interfaces of every class
            // are reported.
            RegisterDeviceNotification(windowHandle, ref filter, DEVICE_NOTIFY_ALL_INTERFACE_CLASSES);
        }

        public void Process(ref Message m)
        {
            // Some WM_DEVICECHANGE events carry no record, so LParam is checked before anything is
            // read from it.
            if (m.Msg != WM_DEVICECHANGE || m.LParam == IntPtr.Zero)
                return;
            long eventType = m.WParam.ToInt64();
            if (eventType != DBT_DEVICEARRIVAL && eventType != DBT_DEVICEREMOVECOMPLETE)
                return;
            // Offset 4 is dbcc_devicetype, which every broadcast header shares, so volumes and
            // other record types stop here.
            if (Marshal.ReadInt32(m.LParam, 4) != DBT_DEVTYP_DEVICEINTERFACE)
                return;
            int nameOffset = Marshal.OffsetOf(typeof(DEV_BROADCAST_DEVICEINTERFACE), "dbcc_name").ToInt32();
            Match id = idPattern.Match(Marshal.PtrToStringAuto(m.LParam + nameOffset) ?? "");
            if (!id.Success)
                return;
            foreach (Common.VidPid vidPid in devices)
            {
                // For a name containing vid_1532&pid_051a the groups are 1532 and 051a, which
                // equal an added 1532/051A when case is ignored.
                if (string.Equals(vidPid.vid, id.Groups[1].Value, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(vidPid.pid, id.Groups[2].Value, StringComparison.OrdinalIgnoreCase))
                {
                    RaiseDeviceEvent?.Invoke(this, new DeviceListenerEvent(vidPid, eventType == DBT_DEVICEARRIVAL));
                }
            }
        }
    }
}
