/*
 * Holds identifiers and firmware details for an update: default vendor and product ID strings for
 * the dongle and its bootloader, a product name, firmware version strings that start unset, and
 * three flags. Each string and flag is exposed through a plain get/set property over a private
 * field, while the header arrays and target version strings are public fields. Callers can read
 * and write any of these values directly.
 */
namespace LorvaVex
{
    public class UpdateInfo
    {
        public string DongleVID { get { return strDongleVID; } set { strDongleVID = value; } }
        public string DonglePID { get { return strDonglePID; } set { strDonglePID = value; } }
        public string DonglePID2 { get { return strDonglePID2; } set { strDonglePID2 = value; } }
        public string DongleBLVID { get { return strDongleBLVID; } set { strDongleBLVID = value; } }
        public string DongleBLPID { get { return strDongleBLPID; } set { strDongleBLPID = value; } }
        public string DongleFWVer { get { return strDongleFWVer; } set { strDongleFWVer = value; } }
        public string DongleblFWVer { get { return strDongleblFWVer; } set { strDongleblFWVer = value; } }
        public string ProductName { get { return strProductName; } set { strProductName = value; } }
        public bool AllZero { get { return bAllZero; } set { bAllZero = value; } }
        public bool HeaderCheck { get { return bHeaderCheck; } set { bHeaderCheck = value; } }
        public bool Neededrecover { get { return bneededrecover; } set { bneededrecover = value; } }
        private string strDongleVID = "1532";
        private string strDonglePID = "051A";
        private string strDonglePID2 = "051C";
        private string strDongleBLVID = "170D";
        private string strDongleBLPID = "0100";
        private string strProductName = "Alrifen";
        /// <summary>
        /// The two firmware version fields have no initializer and stay null until a caller assigns
        /// them.
        /// </summary>
        private string strDongleFWVer ;
        private string strDongleblFWVer;
        /// <summary>
        /// Both header arrays are eight bytes long. Because they are public fields, callers can
        /// replace them or change their contents in place.
        /// </summary>
        public byte[] TargetZeroHeader = { 0, 0, 0, 0, 0, 0, 0, 0 };
        public byte[] TargetHeader = { 0x59, 0x00, 0xa6, 0x67, 0x09, 0xbc, 0x16, 0xd3 };
        public string strTargetFWVer = "ixtelin@ubuntu:/home/shared/SDKs/Hope_T1_SDK/hope_t1/host";
        public string strTargetFWVer2 = "ixtelin@ubuntu:/home/shared/Project/SDK/Hope_T2/sdk/hope_t2/host";
        private bool bAllZero ;
        private bool bHeaderCheck;
        private bool bneededrecover;

        /// <summary>
        /// Sets all three flags to false, which is the same value bool fields already default to.
        /// </summary>
        public UpdateInfo()
        {
            bneededrecover = false;
            bAllZero = false;
            bHeaderCheck = false;
        }
    }
}
