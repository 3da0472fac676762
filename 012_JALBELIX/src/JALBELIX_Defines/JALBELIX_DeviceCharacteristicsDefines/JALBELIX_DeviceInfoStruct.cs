namespace JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines {
    /// <summary>
    /// Pairs a model byte from JALBELIX_DeviceName with the unit's serial number.
    /// </summary>
    public class JALBELIX_DeviceInfoStruct {
        public byte DeviceID;
        public string DeviceSerialNumber;
    }
}
