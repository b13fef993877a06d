using System.Drawing;

namespace LorvaVex
{
    /// <summary>
    /// State shared by the pages: the receiver's ids and versions, which page comes next, whether
    /// the receiver is present in normal or boot mode, and the theme colours.
    /// </summary>
    public static class Common
    {
        public class VidPid
        {
            public string vid;
            public string pid;
            public bool connected;
            public VidPid(string vid, string pid, bool connected)
            {
                this.vid = vid;
                this.pid = pid;
                this.connected = connected;
            }
        }

        public static UpdateInfo updateInfo = new UpdateInfo();
        public static PageIndex NextPage = PageIndex.ConnHeadsetandUpdater;
        public static bool dongleconnected;
        public static bool dongleblconnected;
        public static bool IsExiting;
        public static Color greendarktheme = Color.FromArgb(68, 214, 44);
        public static Color lightgray = Color.FromArgb(118, 118, 118);
    }
}
