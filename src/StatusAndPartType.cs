/*
 * Defines two integer enums. Status gives success the value zero and every failure a distinct
 * negative value. PartType numbers memory parts consecutively from 0 and ends with a count member.
 */
namespace LorvaVex
{
	public enum Status
	{
		/// <summary>
		/// The AARD codes occupy -38 through -21, below all general errors, so any value at or
		/// below -21 belongs to this group.
		/// </summary>
		Status_AARD_I2C_NO_DATA_TRANSFERRED = -38,
		Status_AARD_UNABLE_TO_LOAD_LIBRARY = -37,
		Status_AARD_UNABLE_TO_LOAD_DRIVER = -36,
		Status_AARD_UNABLE_TO_LOAD_FUNCTION = -35,
		Status_AARD_INCOMPATIBLE_LIBRARY = -34,
		Status_AARD_INCOMPATIBLE_DEVICE = -33,
		Status_AARD_COMMUNICATION_ERROR = -32,
		Status_AARD_UNABLE_TO_OPEN = -31,
		Status_AARD_UNABLE_TO_CLOSE = -30,
		Status_AARD_INVALID_HANDLE = -29,
		Status_AARD_CONFIG_ERROR = -28,
		Status_AARD_I2C_BUS_ERROR = -27,
		Status_AARD_I2C_SLA_ACK = -26,
		Status_AARD_I2C_SLA_NACK = -25,
		Status_AARD_I2C_DATA_NACK = -24,
		Status_AARD_I2C_ARB_LOST = -23,
		Status_AARD_I2C_BUS_LOCKED = -22,
		Status_AARD_I2C_LAST_DATA_ACK = -21,
		/// <summary>
		/// General errors run from -20 up to -1, with Status_FAILURE at -1 as the generic case.
		/// </summary>
		Status_NOT_SUPPORTED = -20,
		Status_SPI_TIMEOUT = -19,
		Status_HID_TIMEOUT = -18,
		Status_HID_GET_FEATURE_FAIL = -17,
		Status_HID_SET_FEATURE_FAIL = -16,
		Status_HID_CLOSE_FAIL = -15,
		Status_HID_OPEN_FAIL = -14,
		Status_BAD_CHIP_REVISION = -13,
		Status_BAD_CHIP_TYPE = -12,
		Status_INVALID_RESULT = -11,
		Status_NEXT_DEVICE_NOT_FOUND = -10,
		Status_ERROR_MEMVERIFY_FAIL = -9,
		Status_DEVICE_NOT_FOUND = -8,
		Status_ERROR_DATA_IO = -7,
		Status_BAD_CHIP_ID = -6,
		Status_SPI_ASSERT = -5,
		Status_ARGUMENT_ERROR = -4,
		Status_INVALID_HANDLE = -3,
		Status_UNIMPLEMENTED = -2,
		Status_FAILURE = -1,		/* Generic failure */
		Status_SUCCESS = 0		/* Success */
	}

	public enum PartType
	{
		part_uselast = 0,
		part_24C11 = 1,
		part_24C01A = 2,
		part_24C02 = 3,
		part_24C04 = 4,
		part_24C08A = 5,
		part_24C16A = 6,
		part_24C164 = 7,
		part_24C32A = 8,
		part_24C64A = 9,
		part_24C128 = 10,
		part_24AA128 = 11,
		part_24C128B = 12,
		part_24C256 = 13,
		part_24C256B = 14,
		part_24AA515 = 15,
		part_24C512 = 16,
		part_24AA512 = 17,
		part_24FC512 = 18,
		part_24LC512 = 19,
		part_24C512B = 20,
		part_24C1024 = 21,
		part_25010A = 22,
		part_25020A = 23,
		part_25040A= 24,
		part_25080A = 25,
		part_25160A = 26,
		part_25320A = 27,
		part_25640A = 28,
		part_25128A = 29,
		part_25256A = 30,
		part_25512 = 31,
		part_25F512 = 32,
		part_25P05 = 33,
		part_25LV512 = 34,
		part_SST25VF512A = 35,
		part_45PE10 = 36,
		part_25LV010 = 37,
		part_25LV1006 = 38,
		part_25LV020 = 39,
		part_25LV2006 = 40,
		part_25LV040 = 41,
		/// <summary>
		/// part_count is 42, one past the last part value of 41, so it can size a table indexed by
		/// PartType where index 0 is part_uselast.
		/// </summary>
		part_count = 42
	}
}
