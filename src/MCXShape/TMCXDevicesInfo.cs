/*
 * Reads device descriptions from an INI file into a list of TDeviceInfo records, one for each
 * section with a nonzero BiosIdx, and finds them again by name or BIOS ID. While loading, each
 * device's latest BIOS version is read from the mmimyk.cfg listing under BiosFilePath.
 * BiosFilePath is joined to file names with no separator, so it must be set, with a trailing
 * separator, before LoadDevicesIni is called. The allowed I/O types for each pin are kept as
 * semicolon-separated strings, and IsIOTypeSupported checks against them. A device's BIOS file
 * name comes from a fixed ID table, or from the device name if its ID is not in the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LandeTec;
using System.IO;
using LandeTecMono;

namespace MCXShape
{
    public class TMCXDevicesInfo
    {
        public class TDeviceInfo
        {
            public string Name;
            public int BiosIdx;
            public string Descr;

            /// <summary>
            /// -1 when mmimyk.cfg, its entry for this BiosIdx, or the named BIOS file is missing;
            /// otherwise main version times 100 plus the two-digit minor, e.g. 205.
            /// </summary>
            public int LatestBiosVer;

            public int NumAI;
            public int NumAO;
            public int NumDI;
            public int NumDO;

            public int PkFileMaxLength;
            public int E2Prom;

            public int AvailableRAM;
            public int AvailableROM;

            /// <summary>
            /// One string per pin, in pin order (index 0 is pin 1), each a semicolon-separated list
            /// of numeric type IDs such as "1;3;6".
            /// </summary>
            public List<string> AIAvailableTypeList = new List<string>();
            public List<string> AOAvailableTypeList = new List<string>();
            public List<string> DIAvailableTypeList = new List<string>();
            public List<string> DOAvailableTypeList = new List<string>();

            /// <summary>
            /// Stays 82 when the INI section has no BoardType key, because the loader passes this
            /// value as the default.
            /// </summary>
            public int BoardType = 82;

            public string FriendlyDescription { get { return string.IsNullOrEmpty(Descr) ? Name : Descr; } }

            public string BiosFileName { get { return GetBiosFileName(this); } }

            public override string ToString()
            {
                return FriendlyDescription;
            }

            /// <summary>
            /// Pins are 1-based. An out-of-range pin or an unmatched category gives false before
            /// BiosTypeID is looked at. An ID of 0 is accepted for any valid pin.
            /// </summary>
            public bool IsIOTypeSupported(IOCategoryEnum IOCategory, int IOPin, int BiosTypeID)
            {
                List<string> l = null;
                switch (IOCategory)
                {
                    case IOCategoryEnum.AI: l = AIAvailableTypeList; break;
                    case IOCategoryEnum.AO: l = AOAvailableTypeList; break;
                    case IOCategoryEnum.DI: l = DIAvailableTypeList; break;
                    case IOCategoryEnum.DO: l = DOAvailableTypeList; break;
                }

                if (IOPin < 1 || l == null || IOPin > l.Count) return false;
                if (BiosTypeID == 0) return true;  //return true if Unknown
                string s = l[IOPin - 1];
                string[] t = s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < t.Length; i++)
                {
                    int v = Convert.ToInt32(t[i]);
                    // For outputs, each listed ID gets bit 0x20 set before comparing. An AO pin
                    // listed "10" therefore matches BiosTypeID 42 (10|32), not 10.
                    if (IOCategory == IOCategoryEnum.AO || IOCategory == IOCategoryEnum.DO) v |= 0x20;

                    if (v == BiosTypeID) 
                        return true;
                }

                return false;
            }
            public bool IsIOTypeSupported(IOCategoryEnum IOCategory, int IOPin, BiosIOTypeEnum BiosType)
            {
                return IsIOTypeSupported(IOCategory, IOPin, (int)BiosType);
            }
        }


        public List<TDeviceInfo> DevicesList = new List<TDeviceInfo>();

        public bool LoadDevicesIni(string cFilePath)
        {
            TIniFile ini;
            // Under Mono a different INI reader subclass is used; the calls that follow are the
            // same for both.
            if (MonoUtils.IsRunningOnMono())
                ini = new TIniFileForMono();
            else
                ini = new TIniFile();
            ini.OpenFile(cFilePath);
            DevicesIniFile = cFilePath;

            string[] lSections = ini.GetSections();

            // Cleared only after the file is opened, so a reload replaces every earlier entry
            // instead of appending.
            DevicesList.Clear();
            foreach (string dev in lSections)
            {
                TDeviceInfo g = new TDeviceInfo();
                g.BiosIdx = ini.GetINIInt(dev, "BiosIdx", 0);
                // Sections with no BiosIdx key, or a zero value, are left out of DevicesList.
                if (g.BiosIdx == 0) continue;  //does not have the Bios entry
                // The name is upper-cased; Descr falls back to that upper-cased name.
                g.Name = dev.ToUpper();
                g.Descr = ini.GetINIString(dev, "Descr", g.Name);
                // Uses BiosFilePath as it stands at this moment; an unset path makes the version
                // -1.
                g.LatestBiosVer = GetLatestBiosVerByBiosID(BiosFilePath, g.BiosIdx);

                // Missing counts default to 32, so a bare section still gets 32 pins of each kind,
                // each with the default type list below.
                g.NumAI = ini.GetINIInt(dev, "NumAI", 32);
                g.NumAO = ini.GetINIInt(dev, "NumAO", 32);
                g.NumDI = ini.GetINIInt(dev, "NumDI", 32);
                g.NumDO = ini.GetINIInt(dev, "NumDO", 32);
                g.BoardType = ini.GetINIInt(dev, "BoardType", g.BoardType); //82 default value

                g.AvailableROM = ini.GetINIInt(dev, "rom");
                // The upload limit falls back to the ROM size when there is no "upload" key.
                g.PkFileMaxLength = ini.GetINIInt(dev, "upload", g.AvailableROM);
                g.E2Prom = ini.GetINIInt(dev, "e2p");
                g.AvailableRAM = ini.GetINIInt(dev, "ram");

                //    1            2             3             4,5           6,7           8
                // AI1=1;3;6;7 AI2=1;2;3;6;7;8 AI3=1;3;6 AI4=2;3;6;7;10 AI5=2;3;6;7;10 AI6=2;3;6;7;10
                g.AIAvailableTypeList.Clear();
                for (int i = 0; i < g.NumAI; i++)
                {
                    // Pin i+1 is read from a key like "AI3Type"; an absent key gives the full
                    // default analog list.
                    string s = ini.GetINIString(dev, "AI" + (i + 1).ToString() + "Type", "1;2;3;6;7;8;9;10");
                    g.AIAvailableTypeList.Add(s);
                }
                g.AOAvailableTypeList.Clear();
                for (int i = 0; i < g.NumAO; i++)
                {
                    string s = ini.GetINIString(dev, "AO" + (i + 1).ToString() + "Type", "1;2;3;6;7;8;9;10");
                    g.AOAvailableTypeList.Add(s);
                }
                g.DIAvailableTypeList.Clear();
                for (int i = 0; i < g.NumDI; i++)
                {
                    string s = ini.GetINIString(dev, "DI" + (i + 1).ToString() + "Type", "10");
                    g.DIAvailableTypeList.Add(s);
                }
                g.DOAvailableTypeList.Clear();
                for (int i = 0; i < g.NumDO; i++)
                {
                    string s = ini.GetINIString(dev, "DO" + (i + 1).ToString() + "Type", "10;12");
                    g.DOAvailableTypeList.Add(s);
                }


                DevicesList.Add(g);
            }

            return true;

        }

        //case-insensitive
        public TDeviceInfo GetDeviceInfoByName(string cDevice)
        {
            if (cDevice == null) return null;
            cDevice = cDevice.ToLower();
            // string.Compare with ignoreCase true does the matching. The result is null when no
            // device matches.
            TDeviceInfo d = DevicesList.Find(delegate (TDeviceInfo x) { return string.Compare(x.Name, cDevice, true) == 0; });
            return d;
        }

        public TDeviceInfo GetDeviceInfoByBiosID(int BiosID)
        {
            // Returns the first device with that BiosIdx, or null.
            TDeviceInfo d = DevicesList.Find(delegate (TDeviceInfo x) { return x.BiosIdx == BiosID; });
            return d;
        }

        public string BiosFilePath;
        public string DevicesIniFile;

        /// <summary>
        /// Reads the whole file and looks for the ASCII bytes of "BIOS" at any offset below
        /// Length-20. A file of 20 bytes or fewer returns false.
        /// </summary>
        public static bool IsValidMCXBiosFile(string cBiosFile)
        {
            if (!File.Exists(cBiosFile)) return false;
            byte[] c = File.ReadAllBytes(cBiosFile);
            //Find the magic header "BIOS"
            for (int i = 0; i < c.Length - 20; i++)
            {
                if (c[i] == 'B' && c[i + 1] == 'I' && c[i + 2] == 'O' && c[i + 3] == 'S') return true;
            }
            return false;
        }

        /// <summary>
        /// Makes two passes over mmimyk.cfg. The first finds a "!DOWN" line whose fourth and fifth
        /// tokens are CHKC and this ID, and takes its file name. The second finds a "// name
        /// version" line for that name.
        /// </summary>
        private static int GetLatestBiosVerByBiosID(string BiosFilePath, int BiosID)
        {
            if (!File.Exists(BiosFilePath + @"mmimyk.cfg")) return -1;
            string[] l = File.ReadAllLines(BiosFilePath + @"mmimyk.cfg");
            string cBiosFileName = null;
            string cBiosID = BiosID.ToString();
            foreach (string ll in l)
            {
                if (ll.StartsWith("!DOWN "))   //!DOWN CA140001.BIN BIOS CHKC 11 LOCAD 0FE00000
                {
                    string[] a = ll.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // Needs "BIOS" and "CHKC" at fixed token positions, and the ID must match as
                    // its decimal text, e.g. "11".
                    if (a.Length >= 5 && a[2] == "BIOS" && a[3] == "CHKC" && a[4] == cBiosID)
                    {
                        cBiosFileName = a[1].ToLower();
                        break;
                    }
                }
            }
            // workaround for mmimyk.cfg files missing the entry of BIOS ID 13
            if (string.IsNullOrEmpty(cBiosFileName) && BiosID == 13) cBiosFileName = "mmimyk.bin";

            if (string.IsNullOrEmpty(cBiosFileName))
                return -1;

            int iBiosVer = -1;

            foreach (string ll in l)
            {
                if (ll.StartsWith("// "))
                {
                    string[] a = ll.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // File names are compared in lower case on both sides; the first matching line
                    // ends the search.
                    if (a.Length >= 3 && a[1].ToLower() == cBiosFileName)
                    {
                        // Example: version token "2.05" takes its last two characters "05" as 5,
                        // then its text without the last three characters, "2", as main, giving
                        // 205. A token under four characters leaves -1. If the minor part fails to
                        // parse, TryParse has written 0, and 0 is returned.
                        if (a[2].Length >= 4 && int.TryParse(a[2].Substring(a[2].Length - 2, 2), out iBiosVer))
                        {
                            int iBiosVerMain;
                            if (int.TryParse(a[2].Substring(0, a[2].Length - 3), out iBiosVerMain))
                                iBiosVer = iBiosVerMain * 100 + iBiosVer;
                            else
                                iBiosVer = -1;
                        }
                        break;
                    }
                }
            }

            // Checked after parsing, so a version found in the listing is still -1 when the BIN
            // file itself is absent.
            if (!File.Exists(BiosFilePath + cBiosFileName))
                return -1;

            return iBiosVer;
        }

        /// <summary>
        /// IDs are checked one by one against a fixed table, and several files appear under two IDs
        /// (e.g. 5 and 2000090). Any other ID uses the device name plus ".bin".
        /// </summary>
        private static string GetBiosFileName(TDeviceInfo dev)
        {
            string cBiosFile;
            int iBiosID = dev.BiosIdx;

            if (iBiosID == 11) cBiosFile = @"cstfr1b.bin"; //Fr1B
            else if (iBiosID == 2000010) cBiosFile = @"cstfr1c.bin"; //Fr1C
            else if (iBiosID == 2000110) cBiosFile = @"mcx06c.bin"; //Mcx06C
            else if (iBiosID == 2000100) cBiosFile = @"mcx06d.bin"; //Mcx06D
            else if (iBiosID == 2000090 || iBiosID == 5) cBiosFile = @"mcx08.bin"; //Mcx08
            else if (iBiosID == 2000070 || iBiosID == 6) cBiosFile = @"mcx15.bin"; //Mcx15
            else if (iBiosID == 2000080 || iBiosID == 7) cBiosFile = @"mcx20.bin"; //Mcx20
            else if (iBiosID == 2000240 || iBiosID == 15) cBiosFile = @"exc06d.bin"; //Exc06D
            else if (iBiosID == 2000200 || iBiosID == 10) cBiosFile = @"mcx06c25.bin"; //Mcx06C=10
            else if (iBiosID == 2000210 || iBiosID == 16) cBiosFile = @"mcx06d25.bin"; //Mcx06D=16
            else if (iBiosID == 4) cBiosFile = @"mmigrs.bin"; //MMIGrigiola
            else if (iBiosID == 20) cBiosFile = @"mmigrsdg.bin"; //MMIGrigioladg
            else if (iBiosID == 21) cBiosFile = @"lcx06c.bin"; //lcx06c
            else if (iBiosID == 26) cBiosFile = @"lcx06d.bin"; //lcx06d
            else if (iBiosID == 22) cBiosFile = @"cstpmc.bin"; //Mcx8c
            else if (iBiosID == 17) cBiosFile = @"mcxpc0.bin"; //mcxpc0
            else if (iBiosID == 19) cBiosFile = @"mcx061v.bin"; //Mcx061v
            else if (iBiosID == 25) cBiosFile = @"mcx152v.bin";
            else if (iBiosID == 29) cBiosFile = @"mcx08n.bin";
            else if (iBiosID == 30) cBiosFile = @"mcx06d30.bin";
            else if (iBiosID == 31) cBiosFile = @"eke347.bin";
            else if (iBiosID == 32) cBiosFile = @"mcx15n.bin";
            else if (iBiosID == 34) cBiosFile = @"mcx08m2.bin"; //Mcx08NewBios
            else cBiosFile = dev.Name + @".bin";
            // Lower-cased to match the lower-cased names that GetLatestBiosVerByBiosID uses.
            return cBiosFile.ToLower();
        }

    }
}
