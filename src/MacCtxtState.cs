/*
 * Names the states of a MAC context with explicit codes from 0x00 to 0x0D, so casting to or from
 * an integer always yields these fixed numbers whatever the declaration order.
 */
namespace LorvaVex
{
    #region MacCtxtEnum
    public enum MacCtxtState
    {
        MacCtxtState_Invalid = 0x00,
        MacCtxtState_Active = 0x01,
        MacCtxtState_Pair = 0x02,
        MacCtxtState_Search = 0x03,
        MacCtxtState_Standby = 0x04,
        MacCtxtState_ReSync = 0x05,
        MacCtxtState_IScan = 0x06,
        MacCtxtState_TestMode = 0x07,
        MacCtxtState_PairCancel = 0x08,
        MacCtxtState_ActiveSearch = 0x09,
        /// <summary>
        /// Code 0x0A is named Reserved; the numbering runs on without gaps through 0x0D.
        /// </summary>
        MacCtxtState_Reserved = 0x0A,
        MacCtxtState_ActivePair = 0x0B,
        MacCtxtState_SearchViaSynchro = 0x0C,
        MacCtxtState_PairViaSynchro = 0x0D
    }
    #endregion
}
