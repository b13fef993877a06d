using System.Windows.Forms;

namespace CustomerFirmwareUpdater
{
    /// <summary>
    /// The pages' image button; EnabledSet is the flag the Designer sets on it.
    /// </summary>
    public class MyButton : Button
    {
        public bool EnabledSet { get; set; }
    }
}
