/*
 * Exposes functions from an unmanaged library as public instance methods that pass arguments and
 * return values through unchanged. A caller gets a handle from OpenDev with a vendor and product
 * ID. It passes that handle to the other handle-taking calls and releases it with CloseDev. The
 * wrappers add no checks or state, so a failure shows only in what the native function returns.
 */
using System.Runtime.InteropServices;


namespace LorvaVex
{
    public class DeviceInterface
    {
        #region Native Methods

        /// <summary>
        /// Nothing here has a string parameter, so CharSet.Auto has no effect on how the arguments
        /// are marshalled.
        /// </summary>
        [DllImport("RecoverDLL.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.IntPtr OpenDevice(uint VID, uint PID);

        [DllImport("RecoverDLL.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool SetPinMux(System.IntPtr handle);

        [DllImport("RecoverDLL.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool SetSMDataStep1(System.IntPtr handle);

        [DllImport("RecoverDLL.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool SetSMDataStep2(System.IntPtr handle);

        [DllImport("RecoverDLL.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool ReadByteData(System.IntPtr handle, uint startaddr, byte[] data, ushort datalen);

        [DllImport("RecoverDLL.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void CloseDevice(System.IntPtr handle);

        [DllImport("RecoverDLL.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool WriteByteData(System.IntPtr handle, uint startaddr, byte[] data, ushort datalen);

        /// <summary>
        /// EntryPoint binds the managed name ResetDev to the native export DevReset, which the
        /// ResetDevice wrapper calls.
        /// </summary>
        [DllImport("RecoverDLL.dll", EntryPoint = "DevReset", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool ResetDev(System.IntPtr handle);

        [DllImport("RecoverDLL.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool UnstallAudioDriver();

        /// <summary>
        /// With CharSet.Auto the string is marshalled as Unicode on Windows, and the runtime may
        /// look for a W-suffixed export first.
        /// </summary>
        [DllImport("RecoverDLL.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool DoStopSvc(string servicename);

        [DllImport("RecoverDLL.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void EnumerationDevice();


        /// <summary>
        /// The data array is pinned like the one in ReadByteData, so whatever the native side
        /// writes shows up in the caller's array.
        /// </summary>
        [DllImport("RecoverDLL.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool GetFWVersion(System.IntPtr handle, byte offset, byte[] data);

        #endregion
        #region Interface   Wrapper

        public System.IntPtr OpenDev(uint vid, uint pid) { return OpenDevice(vid, pid); }
        public bool setpinmux(System.IntPtr handle) { return SetPinMux(handle); }
        public bool SetsmDataStep1(System.IntPtr handle) { return SetSMDataStep1(handle); }
        public bool SetsmDataStep2(System.IntPtr handle) { return SetSMDataStep2(handle); }
        public bool ReadData(System.IntPtr handle, uint startaddr, byte[] data, ushort datalen) { return ReadByteData(handle, startaddr, data, datalen); }
        public bool WriteData(System.IntPtr handle, uint startaddr, byte[] data, ushort datalen) { return WriteByteData(handle, startaddr, data, datalen); }
        public void CloseDev(System.IntPtr handle) { CloseDevice(handle); }

        public bool GetFWVer(System.IntPtr handle, byte offset, byte[] data) { return GetFWVersion(handle, offset, data); }
        public bool ResetDevice(System.IntPtr handle) { return ResetDev(handle); }
        public bool UnstallDriver() { return UnstallAudioDriver(); }

        public bool StopSvc(string servicename) { return DoStopSvc(servicename); }
        public void ReEnumerationDevice() { EnumerationDevice(); }
        #endregion
    }
}
