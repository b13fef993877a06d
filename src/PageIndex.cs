/*
 * Names five pages, numbered 0 to 4 by declaration order, ending with Close.
 */
namespace LorvaVex
{
    public enum PageIndex
    {
        FormNote,
        FormSynapseWarning,
        ConnHeadsetandUpdater,
        FormCongratulation,
        Close
    }
}
