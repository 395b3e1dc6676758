/*
 * Parameter IDs for the device. HIDWrite and HIDRead send the ID as the byte after the command
 * code, followed by its bitwise complement, so an ID must fit in one byte. HIDWrite picks the
 * payload type for each ID in its switch. IDs it does not list, such as NAND_FLASH_TEST,
 * ERASE_EEPROM or FORCE_WATCHDOG_RESET, get a NULL-type payload.
 */
namespace HIDXpress
{
    public class NeoParameters
    {
        /// <summary>
        /// Written as U32 with the low byte first; the input must be a boxed int.
        /// </summary>
        public const int DATABASE_VERSION        = 0;
        /// <summary>
        /// Written as ENUM: the low byte of the int input followed by a zero byte. A value of 300
        /// would therefore go out as 44.
        /// </summary>
        public const int DEVICE_STATE            = 1;
        public const int SUBJECT_NAME            = 2;
        public const int ACTIVITY_DATA_SIZE      = 3;
        public const int LUX_DATA_SIZE           = 4;
        public const int BATTERY_DATA_SIZE       = 5;
        public const int SAMPLE_RATE             = 6;
        /// <summary>
        /// HIDWrite ignores the input and sends the host's local clock as month, day, year minus
        /// 2000, hour, minute and second.
        /// </summary>
        public const int CURRENT_DATETIME        = 7;
        public const int START_DATETIME          = 8;
        public const int STOP_DATETIME           = 9;
        public const int SERIAL_NUMBER           = 10;
        public const int BOARD_REVISION          = 11;
        public const int TEST_OUTPUT_1           = 12;
        public const int TEST_OUTPUT_2           = 13;
        public const int NAND_FLASH_TEST         = 14;
        public const int STOP_DATETIME_ENABLE    = 15;
        public const int LED_TEST                = 16;
        public const int ACCELEROMETER_SELF_TEST = 17;
        public const int ADC_ACCELEROMETER_X     = 18;
        public const int ADC_ACCELEROMETER_Y     = 19;
        public const int ADC_ACCELEROMETER_Z     = 20;
        public const int ADC_LUX                 = 21;
        public const int ADC_BATTERY             = 22;
        public const int ADC_LED_1               = 23;
        public const int ADC_LED_2               = 24;
        public const int ACCELEROMETER_POWER     = 25;
        public const int LUX_POWER               = 26;
        public const int LED_1_POWER             = 27;
        public const int LED_2_POWER             = 28;
        public const int FIRMWARE_VERSION        = 29;
        public const int ZERO_G_OFFSET_X         = 30;
        public const int ZERO_G_OFFSET_Y         = 31;
        public const int ZERO_G_OFFSET_Z         = 32;
        public const int POSITIVE_G_OFFSET_X     = 33;
        public const int POSITIVE_G_OFFSET_Y     = 34;
        public const int POSITIVE_G_OFFSET_Z     = 35;
        public const int NEGATIVE_G_OFFSET_X     = 36;
        public const int NEGATIVE_G_OFFSET_Y     = 37;
        public const int NEGATIVE_G_OFFSET_Z     = 38;
        /// <summary>
        /// HIDWrite also uses this ID when called with parameter -1, and it sends the value as a
        /// zero-terminated ASCII CSTRING.
        /// </summary>
        public const int DEVICE_FIRMWARE_UPDATE  = 39;
        public const int CALIBRATION_DATETIME    = 40;
        public const int ERASE_EEPROM            = 41;
        public const int BOOT_LOCATION           = 42;
        public const int ACTIVE_LED_ENABLE       = 43;
        public const int BATTERY_CHARGE_STATUS   = 44;
        public const int MSD_WRITE_ENABLE        = 45;
        public const int NEO_CHANGESET           = 46;
        public const int ACTIOS_CHANGESET        = 47;
        public const int MSD_UNIT_ATTENTION      = 48;
        public const int CREATE_TASK_DUMPS       = 49;
        public const int FACTORY_TESTING_COMPLETE= 50;
        public const int FORCE_WATCHDOG_RESET    = 51;
        public const int DELAY_LED_ENABLE        = 52;
        /// <summary>
        /// Written as U16 with the low byte first. For example, 0x1234 goes out as 0x34, 0x12.
        /// </summary>
        public const int DEVICE_FIRMWARE_UPDATE_CRC = 53;
        public const int BATTERY_AT_START        = 54;
        public const int ACTUAL_START_DATETIME   = 55;
        public const int ACTUAL_STOP_DATETIME    = 56;
        public const int SLEEP_ENABLE            = 57;
    }
}
