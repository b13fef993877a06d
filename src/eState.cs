/*
 * Lists device states numbered from 0 upward; NUM_STATES stays last so its value equals the count
 * of states before it.
 */
namespace LorvaVex
{
		public enum eState
		{
			STATE_NULL,
			STATE_WAITING_DEVICE,
			STATE_CHECK_INFORMATION,
			STATE_RECOVER,
			STATE_DEVICE_T1,
			STATE_DEVICE_T2,
			STATE_RECOVERING,
			DongleBLRESET,
            STATE_UNSTALL,
            RESETDEVICE,
			RESETDEVICE_COMPLETE,
			NUM_STATES
		}
		
}
