/*
 * Builds an application model file listing the Modbus address ranges of a project's variables.
 * Save initialises the base generator from the project data and collects its variables. It turns
 * each parameter not selected as a status variable, and each usable IO configuration parameter,
 * into an address range. It then sorts and merges the ranges and writes them under [AppInfo] and
 * [Variables] sections. Save clears the shared Ranges list first, so each call writes only the
 * current project's ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using System.Text;
using System.ComponentModel;
using LandeTec;

namespace MCXShape
{
    class TAppModelTemplate : CommonTemplateGenerator
    {
        /// <summary>
        /// When set, Save returns -1 even after the file has been written.
        /// </summary>
        bool fail;
        List<TAddressRange> Ranges;
        /// <summary>
        /// Records the starting index, count and type for a Variable's
        /// address range. This is used to efficiently represent 
        /// StatusVars that are packed together.
        /// </summary>
        private class TAddressRange
        {
            public int Start;
            public int Count;
            /// <summary>
            /// Variable type code.
            /// </summary>
            public int VType; 
            public TAddressRange(int Start, int Count, int Type)
            {
                this.Start = Start;
                this.Count = Count;
                VType = Type;
            }
        }
        public TAppModelTemplate ()
        {
            fail = false; 
            Ranges = new List<TAddressRange>();
        }

        /// <summary>
        /// Initialises and collects variables up front, so GetParameterList has data without Save
        /// being called first.
        /// </summary>
        public TAppModelTemplate(MCXShapeData mcxdata) : this()
        {
            Init(mcxdata);
            CollectAllVar(false);
        }

        public List<Parameter> GetParameterList()
        {
            return ParamList;
        }

        public List<Alarm> GetAlarmList()
        {
            // Alarms are collected only on the first request and reused after that.
            if (AlarmList == null)
                CollectAllAlarms();
            return AlarmList;
        }

        public List<Parameter> GetIOParameterList(MCXShapeData mcxdata, string[] IOString)
        {
            List<Parameter> IOconfigParamList = new List<Parameter>();
            ListGen_GetIOParameters(mcxdata, IOconfigParamList, IOString);

            return IOconfigParamList;
        }

        /// <summary>
        /// Names that are not found are skipped, and so are parameters whose dependence does not
        /// hold for the project or that are disabled.
        /// </summary>
        private void ListGen_GetIOParameters(MCXShapeData mcxdata, List<Parameter> IOconfigParamList, string[] IOParamString)
        {
            foreach (string pStr in IOParamString)
            {
                Parameter p;
                int nCopies = 1;
                p = GetParamByName(pStr);
                if (p != null && (!UsefulFunctions.IsValidForDependence(this.mcxData, p.Dependence) || !p.Enabled))
                    p = null;
                if (p != null)
                {
                    nCopies = this.GetArraySize(p);
                    // A non-bitwise array gets one clone per element, each with its own default
                    // value and the next Modbus index; an array of 3 at index 100 yields copies at
                    // 100, 101 and 102.
                    if(nCopies > 0 && !OEMTool.Utilities.UtilityIOParam.IsBitWise(pStr)) 
                    {     
                        int ModbusIndex = p.ModbusIndex;
                        for (int i = 0; i < nCopies; ++i)
                        {
                            Parameter pdup = (Parameter)p.Clone();
                            pdup.DefaultValue = OEMTool.Utilities.UtilityIOParam.getIOConfigValue(pStr, i, mcxdata);
                            pdup.ModbusIndex = ModbusIndex + i;
                            IOconfigParamList.Add(pdup);
                            bool x = pdup.Equals(p);
                        }
                    }
                    else
                    {
                        // The object returned by GetParamByName is itself changed and added, not a
                        // copy.
                        p.DefaultValue = OEMTool.Utilities.UtilityIOParam.getIOConfigValue(pStr, 0, mcxdata);
                        IOconfigParamList.Add(p);
                    }
                }
            }
        }

        public int Save(MCXShapeData mcxdata, string cDestPath)
        {
            Init(mcxdata);
            Ranges.Clear();
            // The dummy file name makes the helper ensure that the destination folder itself
            // exists.
            Utils.EnsureFilePathExist(cDestPath + "\\dummy.txt");
            CollectAllVar(false);
            foreach (Parameter p in ParamList)
            {
                if (!p.StatusVarSelected)
                {
                    AddVar(p);
                }
            }
            List<Parameter> IOconfigParamList = GetIOParameterList(this.mcxData, OEMTool.Utilities.UtilityIOParam.IOConfigParamString);
            foreach (Parameter pStatusVar in IOconfigParamList)
            {
                // The project's own parameter covers its whole array; a per-element copy made by
                // ListGen_GetIOParameters covers a single address.
                if (ReferenceEquals(pStatusVar, GetParamByName(pStatusVar.VariableName)))
                    AddVar (pStatusVar);
                else
                    Ranges.Add(new TAddressRange(pStatusVar.ModbusIndex, 1, McxTypeToSimpleType(pStatusVar.VarType)));
            }
            Parameter pAICalibStatusVar = GetParamByName("AICalibration");
            MergeAddress();
            string sAppId;
            if (string.IsNullOrEmpty(mcxdata.AppID))
                sAppId = "";
            else
                sAppId = mcxdata.AppID;
            // The ID is padded on the left and cut to three characters: "7" becomes "007" and
            // "12345" becomes "123".
            sAppId = sAppId.PadLeft(3, '0').Substring(0, 3);
            // Integer division drops the last digit of the version, so 1234 gives "A007_123.AM";
            // SwVer below still writes the full 1234.
            string cFileName = cDestPath + "\\A" + sAppId + "_" + (GetAppVersionAsInteger() / 10).ToString("000") + ".AM";
            try
            {
                using (StreamWriter writer = new StreamWriter(cFileName, false, Encoding.UTF8))
                {
                    writer.WriteLine("[AppInfo]");
                    writer.WriteLine("AppID=" + mcxData.AppID);
                    writer.WriteLine("SwVer=" + GetAppVersionAsInteger().ToString("000"));
                    writer.WriteLine("");               
                    writer.WriteLine("[Variables]");
                    foreach (TAddressRange range in Ranges)
                    {
                        // Ranges with type code 0 still take part in merging but are left out of
                        // the file.
                        if (range.VType != 0)
                        {
                            writer.Write(range.Start.ToString().PadLeft(6) + ",");
                            writer.Write(range.Count.ToString().PadLeft(6) + ",");
                            writer.Write(range.VType.ToString().PadLeft(3));
                            writer.WriteLine();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any write failure returns -1, and the file may be left partly written.
                return -1;
            }
            if (fail)
                return -1;
            else
                return 1;
        }

        /// <summary>
        /// Converts MCX type names to their numeric type codes.
        /// </summary>
        private int McxTypeToSimpleType(string mcx_type)
        {
            return TypeEnum.GetVarTypeCode(mcx_type);
        }

        private void AddVar(Parameter p)
        {
            if (p == null)
                return;
            int count = 1;
            // Single values and arrays of size 1 or less take one address; an array of 4 takes 4.
            int nArraySize = this.GetArraySize(p);
            if (nArraySize > 1)
                count = nArraySize * count;
            Ranges.Add(new TAddressRange(p.ModbusIndex, count, McxTypeToSimpleType(p.VarType)));
        }

        private void MergeAddress()
        {
            // Merging needs ascending start order so that neighbours in the list are neighbours in
            // address space.
            Ranges.Sort(delegate(TAddressRange x1, TAddressRange x2)
            {
                return x1.Start.CompareTo(x2.Start); //ascending order
            });
            int i = 0;
            // Index i only advances when no merge happens, so one range can absorb a run of them.
            // For example, (10,2), (12,3) and (20,1) of one type become (10,5) and (20,1).
            while (i + 1 < Ranges.Count)
            {
                //if ranges are contiguous and of the same type
                if (Ranges[i + 1].Start == Ranges[i].Start + Ranges[i].Count && Ranges[i].VType == Ranges[i + 1].VType)
                {
                    Ranges[i].Count += Ranges[i + 1].Count; //merge them
                    Ranges.RemoveAt(i + 1);
                }
                else
                    i++;
            }
        }
    }
}
