/*
 * Loads one device model's IO counts, memory sizes and allowed IO type lists from a devices ini
 * file by device name, then answers whether an IO type fits a given pin. ReadDeviceSettingsFromIni
 * must return true before IsIOTypeSupported is called, since the latter goes through DeviceInfo.
 * The parsed ini is held in a static field that all instances share.
 */
using System;
using System.Collections.Generic; 

namespace MCXShape
{
    /// <summary>
    /// One device model settings
    /// </summary>
    public class DeviceSettings
    {
        public TMCXDevicesInfo.TDeviceInfo DeviceInfo;

        public string Code;				//e.g. R1, R2, mR2
        public string Description;		//e.g. MCX2-Business

        public int AINumber;		//Number of analog inputs (0-AINumber -1)
        public int AONumber;
        public int DINumber;
        public int DONumber;

        public int PkFileMaxLength;
        public int E2Prom;
        public int AvailableRAM;
        public int AvailableROM;

        public List<string> AIAvailableTypeList = new List<string>();
        public List<string> AOAvailableTypeList = new List<string>();
        public List<string> DIAvailableTypeList = new List<string>();
        public List<string> DOAvailableTypeList = new List<string>(); 

        public int BoardType = 82;      //MCX

        /// <summary>
        /// Static, so the ini is parsed once per process: the path given on the first call is used,
        /// and paths passed on later calls are ignored.
        /// </summary>
        private static TMCXDevicesInfo di;
        public bool ReadDeviceSettingsFromIni(string cDevicesIniPath, string cDeviceName)
        {
            if (di == null)
            {
                di = new TMCXDevicesInfo();
                di.LoadDevicesIni(cDevicesIniPath);
            }

            // On an unknown name DeviceInfo becomes null and the method returns false, leaving
            // every other field with its previous value.
            DeviceInfo = di.GetDeviceInfoByName(cDeviceName);
            if (DeviceInfo == null) {
                return false;
            }

            this.Code = cDeviceName.ToUpper();
            this.Description = DeviceInfo.FriendlyDescription;
            this.AINumber = DeviceInfo.NumAI;
            this.AONumber = DeviceInfo.NumAO;
            this.DINumber = DeviceInfo.NumDI;
            this.DONumber = DeviceInfo.NumDO;
            this.BoardType = DeviceInfo.BoardType;
            
            this.AvailableROM = DeviceInfo.AvailableROM;
            this.PkFileMaxLength = DeviceInfo.PkFileMaxLength; 
            this.E2Prom = DeviceInfo.E2Prom;
            this.AvailableRAM = DeviceInfo.AvailableRAM;

            // These assign list references, so the lists are shared with DeviceInfo and changes
            // through either side show in both.
            this.AIAvailableTypeList = DeviceInfo.AIAvailableTypeList;
            this.AOAvailableTypeList = DeviceInfo.AOAvailableTypeList;
            this.DIAvailableTypeList = DeviceInfo.DIAvailableTypeList;
            this.DOAvailableTypeList = DeviceInfo.DOAvailableTypeList;
            return true;
        }

        public bool IsIOTypeSupported(IOCategoryEnum IOCategory, int IOPin, IOType IOType)
        {
            // A null IOType is checked as type 0. Otherwise the basic type wins when set:
            // BasicTypeID 5 with TypeID 12 checks 5, while BasicTypeID -1 with TypeID 12 checks
            // 12.
            int TypeID = 0;
            
            if (IOType == null) TypeID = 0;
            else if (IOType.BasicTypeID != -1) TypeID = IOType.BasicTypeID;
            else TypeID = IOType.TypeID;
            
            // DeviceInfo is null until a successful ReadDeviceSettingsFromIni, so calling this
            // earlier throws a NullReferenceException.
            return DeviceInfo.IsIOTypeSupported(IOCategory, IOPin, TypeID);            
        }
    }
}
