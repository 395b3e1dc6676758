/*
 * Holds the shared numeric vocabulary for talking to the device: axis indices, address-space and
 * logical-unit numbers, variable identifiers in three separately numbered groups, log record
 * types, an EEPROM address map, initialization request codes and a metadata header layout.
 * Everything is a compile-time constant or a static readonly table, so there is no state and no
 * call order to keep. The label and float tables are indexed first by group row and then by a VAR
 * constant from that group, so their rows must stay in step with the constant lists.
 */
namespace Cletus
    {
    public static class Interface
	{
	/// <summary>
	/// Axis indices are not in letter order: Y is 0, X is 1 and Z is 2, so anything indexed by
	/// these constants holds Y first. NUM_AXES is the count, 3.
	/// </summary>
	public const int AXES_X = 1;
	public const int AXES_Y = 0;
	public const int AXES_Z = 2;
	public const int NUM_AXES = 3;

	/// <summary>
	/// Three address spaces numbered 0 to 2. NUM_ADDRESS_SPACES is one past the last, so it works
	/// as a loop bound or array length.
	/// </summary>
	public const int ADDRESS_SPACE_READONLY = 0;
	public const int ADDRESS_SPACE_READWRITE = 1;
	public const int ADDRESS_SPACE_WRITEONLY = 2;
	public const int NUM_ADDRESS_SPACES = 3;

	/// <summary>
	/// Logical unit numbers 0 to 4, with no count constant, so a new unit needs the next free value
	/// picked by hand.
	/// </summary>
	public const int LUN_FIRMWARE = 0;
	public const int LUN_LOG = 1;
	public const int LUN_EEPROM = 2;
	public const int LUN_SRAM = 3;
	public const int LUN_NAND_FLASH = 4;

	/// <summary>
	/// First variable group: 24 identifiers numbered 0 to 23, matching row 0 of VAR_LABELS and
	/// VAR_ISFLOAT in the same order.
	/// </summary>
	public const int VAR_ACCEL_X = 0;
	public const int VAR_ACCEL_Y = 1;
	public const int VAR_ACCEL_Z = 2;
	public const int VAR_ACTUAL_START_TIME = 3;
	public const int VAR_ACTUAL_STOP_TIME = 4;
	public const int VAR_BAD_BLOCK_COUNT = 5;
	public const int VAR_BATTERY_STATE = 6;
	public const int VAR_BATTERY_VOLTAGE = 7;
	public const int VAR_BOARD_REVISION = 8;
	public const int VAR_CALIBRATION_TIME = 9;
	public const int VAR_DEVICE_STATE = 10;
	public const int VAR_EEPROM_SIZE = 11;
	public const int VAR_ERROR_STATE = 12;
	public const int VAR_FIRMWARE_VERSION = 13;
	public const int VAR_LOG_SIZE = 14;
	public const int VAR_LUX = 15;
	public const int VAR_MEMORY_SIZE = 16;
	public const int VAR_REASON_FOR_HALT = 17;
	public const int VAR_SRAM_SIZE = 18;
	public const int VAR_TEMPERATURE = 19;
	public const int VAR_RTC_EVENT_COUNT = 20;
	public const int VAR_UNEXPECTED_RESETS = 21;
	public const int VAR_HARDFAULT_RESETS = 22;
	public const int VAR_WATCHDOG_RESETS = 23;

	/// <summary>
	/// The second group restarts at 0, so 0 here also equals VAR_ACCEL_X. A value identifies a
	/// variable only together with its group row. These 19 identifiers match row 1 of both tables.
	/// </summary>
	public const int VAR_ANT_ENABLE = 0;
	public const int VAR_ANT_SERIAL_NUMBER = 1;
	public const int VAR_FEATURE_ENABLE = 2;
	public const int VAR_LED_ENABLE = 3;
	public const int VAR_NEGATIVE_G_OFFSET_X = 4;
	public const int VAR_NEGATIVE_G_OFFSET_Y = 5;
	public const int VAR_NEGATIVE_G_OFFSET_Z = 6;
	public const int VAR_POSITIVE_G_OFFSET_X = 7;
	public const int VAR_POSITIVE_G_OFFSET_Y = 8;
	public const int VAR_POSITIVE_G_OFFSET_Z = 9;
	public const int VAR_SAMPLE_RATE = 10;
	public const int VAR_SERIAL_NUMBER_ENABLE = 11;
	public const int VAR_TARGET_START_TIME = 12;
	public const int VAR_TARGET_STOP_TIME = 13;
	public const int VAR_TIME_OF_DAY = 14;
	public const int VAR_ZERO_G_OFFSET_X = 15;
	public const int VAR_ZERO_G_OFFSET_Y = 16;
	public const int VAR_ZERO_G_OFFSET_Z = 17;
	public const int VAR_SLEEP_MODE = 18;

	/// <summary>
	/// Third group: 11 identifiers from 0 to 10, matching row 2. VAR_RESERVED1 keeps index 7
	/// occupied so later identifiers line up with their labels.
	/// </summary>
	public const int VAR_ACCEL_POWER = 0;
	public const int VAR_ACCEL_SELFTEST = 1;
	public const int VAR_ANT_TEST_FREQUENCY = 2;
	public const int VAR_ANT_TEST_MODE = 3;
	public const int VAR_ANT_TEST_POWER = 4;
	public const int VAR_INDICATE = 5;
	public const int VAR_LUX_POWER = 6;
	public const int VAR_RESERVED1 = 7;
	public const int VAR_TEMPERATURE_POWER = 8;
	public const int VAR_TEST_OUTPUT_1 = 9;
	public const int VAR_TEST_OUTPUT_2 = 10;

	/// <summary>
	/// Log record types 0 to 8. MAX_LOG_TYPE is one past the last, so a valid type t satisfies 0
	/// &lt;= t &lt; 9.
	/// </summary>
	public const int LOG_ACTIVITY = 0;
	public const int LOG_ANT_PLUS = 1;
	public const int LOG_BATTERY = 2;
	public const int LOG_EVENT = 3;
	public const int LOG_HEART_RATE = 4;
	public const int LOG_LUX = 5;
	public const int LOG_METADATA = 6;
	public const int LOG_TAG = 7;
	public const int LOG_TEMPERATURE = 8;
	public const int MAX_LOG_TYPE = 9;

	/// <summary>
	/// Looked up as VAR_LABELS[row][id]. For example, VAR_LABELS[1][VAR_SAMPLE_RATE] is index 10 of
	/// row 1, "SAMPLE_RATE". Inserting or reordering a label without changing the matching constant
	/// shifts every later name.
	/// </summary>
	public static readonly string[][] VAR_LABELS = new string[][] {

			new string[] {"ACCEL_X",
				    "ACCEL_Y",
				    "ACCEL_Z",
				    "ACTUAL_START_TIME",
				    "ACTUAL_STOP_TIME",
				    "BAD_BLOCK_COUNT",
				    "BATTERY_STATE",
				    "BATTERY_VOLTAGE",
				    "BOARD_REVISION",
				    "CALIBRATION_TIME",
				    "DEVICE_STATE",
				    "EEPROM_SIZE",
				    "ERROR_STATE",
				    "FIRMWARE_VERSION",
				    "LOG_SIZE",
				    "LUX",
				    "MEMORY_SIZE",
				    "REASON_FOR_HALT",
				    "SRAM_SIZE",
				    "TEMPERATURE",
				    "RTC_EVENT_COUNT",
				    "UNEXPECTED_RESETS",
				    "HARDFAULT_RESETS",
				    "WATCHDOG_RESETS"},

			new string[] {"ANT_ENABLE",
				    "ANT_SERIAL_NUMBER",
				    "FEATURE_ENABLE",
				    "LED_ENABLE",
				    "NEGATIVE_G_OFFSET_X",
				    "NEGATIVE_G_OFFSET_Y",
				    "NEGATIVE_G_OFFSET_Z",
				    "POSITIVE_G_OFFSET_X",
				    "POSITIVE_G_OFFSET_Y",
				    "POSITIVE_G_OFFSET_Z",
				    "SAMPLE_RATE",
				    "SERIAL_NUMBER_ENABLE",
				    "TARGET_START_TIME",
				    "TARGET_STOP_TIME",
				    "TIME_OF_DAY",
				    "ZERO_G_OFFSET_X",
				    "ZERO_G_OFFSET_Y",
				    "ZERO_G_OFFSET_Z",
				    "SLEEP_MODE"},

			new string[] {"ACCEL_POWER",
				    "ACCEL_SELFTEST",
				    "ANT_TEST_FREQUENCY",
				    "ANT_TEST_MODE",
				    "ANT_TEST_POWER",
				    "INDICATE",
				    "LUX_POWER",
				    "RESERVED1",
				    "TEMPERATURE_POWER",
				    "TEST_OUTPUT_1",
				    "TEST_OUTPUT_2"}
				        };

	/// <summary>
	/// Same jagged shape as VAR_LABELS, with one flag per identifier. Only six entries are true,
	/// all in row 0: the three acceleration axes, BATTERY_VOLTAGE, LUX and TEMPERATURE. Rows 1 and
	/// 2 are all false.
	/// </summary>
	public static readonly bool[][] VAR_ISFLOAT = new bool[][] {

			new bool[] {true,      // VAR_ACCEL_X
				    true,      // VAR_ACCEL_Y
				    true,      // VAR_ACCEL_Z
				    false,     // VAR_ACTUAL_START_TIME
				    false,     // VAR_ACTUAL_STOP_TIME
				    false,     // VAR_BAD_BLOCK_COUNT
				    false,     // VAR_BATTERY_STATE
				    true,      // VAR_BATTERY_VOLTAGE
				    false,     // VAR_BOARD_REVISION
				    false,     // VAR_CALIBRATION_TIME
				    false,     // VAR_DEVICE_STATE
				    false,     // VAR_EEPROM_SIZE
				    false,     // VAR_ERROR_STATE
				    false,     // VAR_FIRMWARE_VERSION
				    false,     // VAR_LOG_SIZE
				    true,      // VAR_LUX
				    false,     // VAR_MEMORY_SIZE
				    false,     // VAR_REASON_FOR_HALT
				    false,     // VAR_SRAM_SIZE
				    true,      // VAR_TEMPERATURE
				    false,     // VAR_RTC_EVENT_COUNT
				    false,     // VAR_UNEXPECTED_RESETS
				    false,     // VAR_HARDFAULT_RESETS
				    false},    // VAR_WATCHDOG_RESETS

			new bool[] {false,     // VAR_ANT_ENABLE
				    false,     // VAR_ANT_SERIAL_NUMBER
				    false,     // VAR_FEATURE_ENABLE
				    false,     // VAR_LED_ENABLE
				    false,     // VAR_NEGATIVE_G_OFFSET_X
				    false,     // VAR_NEGATIVE_G_OFFSET_Y
				    false,     // VAR_NEGATIVE_G_OFFSET_Z
				    false,     // VAR_POSITIVE_G_OFFSET_X
				    false,     // VAR_POSITIVE_G_OFFSET_Y
				    false,     // VAR_POSITIVE_G_OFFSET_Z
				    false,     // VAR_SAMPLE_RATE
				    false,     // VAR_SERIAL_NUMBER_ENABLE
				    false,     // VAR_TARGET_START_TIME
				    false,     // VAR_TARGET_STOP_TIME
				    false,     // VAR_TIME_OF_DAY
				    false,     // VAR_ZERO_G_OFFSET_X
				    false,     // VAR_ZERO_G_OFFSET_Y
				    false,     // VAR_ZERO_G_OFFSET_Z
				    false},    // VAR_SLEEP_MODE

			new bool[] {false,     // VAR_ACCEL_POWER
				    false,     // VAR_ACCEL_SELFTEST
				    false,     // VAR_ANT_TEST_FREQUENCY
				    false,     // VAR_ANT_TEST_MODE
				    false,     // VAR_ANT_TEST_POWER
				    false,     // VAR_INDICATE
				    false,     // VAR_LUX_POWER
				    false,     // VAR_RESERVED1
				    false,     // VAR_TEMPERATURE_POWER
				    false,     // VAR_TEST_OUTPUT_1
				    false}};   // VAR_TEST_OUTPUT_2

	/// <summary>
	/// These values differ from the ADDRESS_SPACE constants (Write is 1 here, while READWRITE is 1
	/// there), so a value of one cannot stand in for the other.
	/// </summary>
	public enum AccessType
		{
		Read = 0,
		Write = 1,
		ReadWrite = 2
		}

	/// <summary>
	/// Each EEPROM area starts where the previous one ends: 0x0000+0x10=0x10, 0x10+0x10=0x20,
	/// 0x20+0x40=0x60, and so on up to 0x0400+0x0400=0x0800, a contiguous 2048-byte map. Resizing
	/// one area means moving every later address.
	/// </summary>
	public const int EEPROM_SERIAL_NUMBER_ADDRESS = 0x0000;
	public const int EEPROM_SERIAL_NUMBER_SIZE    = 0x0010;
	public const int EEPROM_FIRMWARE_VERSION_ADDRESS = 0x0010;
	public const int EEPROM_FIRMWARE_VERSION_SIZE    = 0x0010;
	public const int EEPROM_CALIBRATION_AREA_ADDRESS = 0x0020;
	public const int EEPROM_CALIBRATION_AREA_SIZE    = 0x0040;
	public const int EEPROM_INITIALIZATION_AREA_ADDRESS = 0x0060;
	public const int EEPROM_INITIALIZATION_AREA_SIZE    = 0x0040;
	public const int EEPROM_RECOVERY_AREA_ADDRESS = 0x00A0;
	public const int EEPROM_RECOVERY_AREA_SIZE    = 0x0040;
	public const int EEPROM_ANT_SERIAL_NUMBER_ADDRESS = 0x00E0;
	public const int EEPROM_ANT_SERIAL_NUMBER_SIZE    = 0x0010;
	public const int EEPROM_RESET_AREA_ADDRESS = 0x00F0;
	public const int EEPROM_RESET_AREA_SIZE    = 0x0010;
	public const int EEPROM_RESERVED_ADDRESS = 0x0100;
	public const int EEPROM_RESERVED_SIZE    = 0x0300;
	public const int EEPROM_DIAGNOSTIC_AREA_ADDRESS = 0x0400;
	public const int EEPROM_DIAGNOSTIC_AREA_SIZE    = 0x0400;

	/// <summary>
	/// Initialization request codes 0 to 4, with no count constant.
	/// </summary>
	public const int INIT_REQUEST_RESET  = 0;
	public const int INIT_REQUEST_START  = 1;
	public const int INIT_REQUEST_DFU    = 2;
	public const int INIT_REQUEST_SAMBA  = 3;
	public const int INIT_REQUEST_ERASE0 = 4;

	public const int DATA_AREA_TAG_SIZE= 0x0004;
	/// <summary>
	/// Thirteen bytes, which fits inside the 16-byte EEPROM_SERIAL_NUMBER_SIZE slot with three
	/// bytes to spare.
	/// </summary>
	public const int SERIAL_NUMBER_SIZE = 13;

	/// <summary>
	/// Declared as float, so dividing an integer by it gives a fractional result rather than
	/// integer division.
	/// </summary>
	public const float ACTIVITY_SCALE_FACTOR = 341;

	public const int DATA_BYTES_PER_PAGE = 2048;

	/// <summary>
	/// Metadata header fields sit back to back: sequence number in bytes 0-2, page length in bytes
	/// 3-4 and total length in bytes 5-8. Each offset is the previous offset plus its width (0+3=3,
	/// 3+2=5), and 5+4=9 gives METADATA_SIZE, so changing a width means updating the later offsets
	/// and the size.
	/// </summary>
	public const int METADATA_SIZE = 9;
	public const int METADATA_SEQNUM_OFFSET = 0;
	public const int METADATA_PAGLEN_OFFSET = 3;
	public const int METADATA_TOTLEN_OFFSET = 5;
	public const int METADATA_SEQNUM_BYTES = 3;
	public const int METADATA_PAGLEN_BYTES = 2;
	public const int METADATA_TOTLEN_BYTES = 4;
	}
    }
