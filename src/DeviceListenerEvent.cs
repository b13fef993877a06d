/*
 * Holds a device's VidPid and whether it was connected, fixed at construction and read back
 * through two getter methods.
 */
using System;

namespace LorvaVex
{
    public class DeviceListenerEvent : EventArgs
    {
        private Common.VidPid vidPid;
        private bool fConnected;
        public DeviceListenerEvent(Common.VidPid vidPid, bool fConnected)
        {
            this.vidPid = vidPid;
            this.fConnected = fConnected;
        }
        public Common.VidPid GetVidPid() { return vidPid; }
        public bool IsConnected() { return fConnected; }
    }
}
