/*
 * Model codes as bytes numbered 1 to 18 with no gaps and no zero entry, so 0 or any value above 18
 * matches no model here. They fit the byte DeviceID field of JALBELIX_DeviceInfoStruct, and are
 * whole values rather than bits.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines {
    public class JALBELIX_DeviceName {
        public const byte JALBELIX_DN_DS84 = 1;
        public const byte JALBELIX_DN_MS500 = 2;
        public const byte JALBELIX_DN_MS1000 = 3;
        public const byte JALBELIX_DN_VS3 = 4;
        public const byte JALBELIX_DN_PS2 = 5;
        public const byte JALBELIX_DN_DS40 = 6;
        public const byte JALBELIX_DN_DS26 = 7;
        public const byte JALBELIX_DN_MC500 = 8;
        public const byte JALBELIX_DN_MSC500 = 9;
        public const byte JALBELIX_DN_DS40I = 10;
        public const byte JALBELIX_DN_DS84C = 11;
        public const byte JALBELIX_DN_MC517 = 12;
        public const byte JALBELIX_DN_MSC517 = 13;
        public const byte JALBELIX_DN_DS32 = 14;
        public const byte JALBELIX_DN_MS527 = 15;
        /// <summary>
        /// The lower-case t suffix marks a separate code: 16 here and 18 below are distinct from
        /// DS84 at 1 and MS527 at 15.
        /// </summary>
        public const byte JALBELIX_DN_DS84t = 16;
        public const byte JALBELIX_DN_DSID20 = 17;
        public const byte JALBELIX_DN_MS527t = 18;
    }
}
