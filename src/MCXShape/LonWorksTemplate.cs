/*
 * Builds a ProtoCessor LonWorks configuration text file from an MCXShapeData model. The file has
 * three parts: a Modbus RTU client side that reads controller registers into data arrays, moves
 * between those arrays and LonWorks server-side arrays, and LonWorks network variable map
 * descriptors. SaveToLonWorks is the entry point. It first counts parameters, alarms, status
 * variables and I/O slots, then writes the common sections once and the device sections once for
 * each Modbus unit ID. Helper methods filter entries by hide list, export list and dependence, and
 * pick analog scaling into shared fields that must be set just before each analog descriptor row
 * is written. A nested counter held on the instance numbers the self-documentation strings and
 * moves to a new function block when a block fills and after each device.
 */
using System;
using System.IO;
using DIOAList = System.Collections.Generic.List<MCXShape.IOFunction>;

namespace MCXShape
{
    /// <summary>
    /// The instance keeps state between calls: lLonFB is never reset, so a second SaveToLonWorks on
    /// the same object continues the function block numbering where the first one stopped. The
    /// scaling fields are likewise overwritten row by row.
    /// </summary>
    public class LonWorksTemplate
    {
        /// <summary>
        /// Assigned at the start of SaveToLonWorks and read by setAIRangeValues to look up the
        /// analog input type list, so setAIRangeValues depends on SaveToLonWorks having run first.
        /// </summary>
        private MCXShapeData mcxData;
        /// <summary>
        /// valA to valD fill the Node_Low_Scale, Node_High_Scale, Data_Array_Low_Scale and
        /// Data_Array_High_Scale columns of the analog rows. setAIRangeValues or the analog output
        /// loop writes them immediately before the row that reads them.
        /// </summary>
        private float valA;
        private float valB;
        private float valC;
        private float valD;
        /// <summary>
        /// SNVT type name written in the same analog rows as valA to valD, and set by the same
        /// code.
        /// </summary>
        private string lonVarType;
        /// <summary>
        /// Writes one header row: each column name padded to Pad, with Sep placed only between
        /// names. The empty string marks the end of the list, so every array passed in must end
        /// with "" or the index runs past the end. Example: {"A", "B", ""} with Pad 1 and ", "
        /// writes "A, B" and a newline. The method returns OK in every case.
        /// </summary>
        private int printHeader(String[] columns, StreamWriter sw, Int32 Pad, String Sep)
        {
            Int32 i = 0;
            while (true)
            {
                if (columns[i] != "")
                {
                    sw.Write(columns[i].PadRight(Pad));
                    // Looking one entry ahead keeps a separator from being written after the last
                    // name. The required "" terminator guarantees that columns[i + 1] exists.
                    if (columns[i + 1] != "") sw.Write(Sep);
                }
                else
                {
                    // Reaching the terminator ends the row, so the next WriteLine starts the data
                    // rows on a new line.
                    sw.WriteLine();
                    return OK;
                }
                ++i;
            }
        }

        /// <summary>
        /// A parameter is hidden if any HideVars entry matches it. An entry whose address parses as
        /// an integer hides the Modbus range [addr, addr + count). Otherwise the address text is
        /// compared exactly with VariableName. Example: address "100" with count 3 hides
        /// ModbusIndex 100, 101 and 102. An empty HideVars list hides nothing.
        /// </summary>
        protected bool isHiddenVar(Parameter p)
        {
            int addr = -1;

            for (int i = 0; i < Config.HideVars.Count; i++)
            {
                string s = Config.HideVars[i].address;

                // The parse result decides which form the entry has. A numeric string is never
                // compared as a name.
                if (int.TryParse(s, out addr))
                {
                    if (p.ModbusIndex >= addr && p.ModbusIndex < addr + Config.HideVars[i].count)
                        return true;
                }
                else if (s == p.VariableName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the same matching rule for alarms. It is called only when alarms are read one
        /// register each, where hidden alarms get no client read descriptor.
        /// </summary>
        private Boolean isHiddenVar(Alarm p)
        {
            int addr = -1;

            for (int i = 0; i < Config.HideVars.Count; i++)
            {
                string s = Config.HideVars[i].address;

                if (int.TryParse(s, out addr))
                {
                    if (p.ModbusIndex >= addr && p.ModbusIndex < addr + Config.HideVars[i].count)
                        return true;
                }
                else if (s == p.VariableName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Chooses the SNVT type for one analog input from its resolved type code: temperature
        /// sensors give SNVT_temp_p, and voltage, current and on/off inputs give SNVT_lev_percent.
        /// If the lookup finds no type, sTypeCode stays "", no branch matches, and lonVarType keeps
        /// whatever an earlier call or the analog output loop left in it.
        /// </summary>
        private int setAIRangeValues(AnalogInputConfig x)
        {
            string strMinVal;
            string sTypeCode = "";
            // Resolves the stored type code against the available types of the current model,
            // which is why mcxData must already be set.
            IOType mcxIOType = frmSelectIOType.GetIOTypeFromString(mcxData.AvailableAITypeList, x.TypeCode);

            if (mcxIOType != null) sTypeCode = mcxIOType.TypeCode;

            if (sTypeCode == "NTC-10K")
            {
                valA = 0;
                valB = 100.00F;
                valC = 0;
                // Math.Pow returns a double, and the Int32 cast truncates it. Example:
                // DecimalNumber 1 gives 10^3 = 1000.
                valD = (Int32)Math.Pow(10, (2 + x.DecimalNumber));

                lonVarType = "SNVT_temp_p";
            }
            else if (sTypeCode == "NTC")
            {
                valA = x.RangeMinPerc;
                valB = x.RangeMaxPerc;
                valC = 0;
                valD = (Int32)Math.Pow(10, (2 + x.DecimalNumber));

                lonVarType = "SNVT_temp_p";
            }
            else if (sTypeCode == "0-5 V")
            {
                valA = x.RangeMinPerc;
                valB = x.RangeMaxPerc;

                // Commas are turned into points so that float.Parse, under the en-US culture set
                // by SaveToLonWorks, accepts values typed with a decimal comma. Example: "2,5"
                // with DecimalNumber 1 gives 2.5 * 10 = 25. A non-numeric value makes float.Parse
                // throw, and SaveToLonWorks then returns FAIL.
                strMinVal = x.MinValue.Replace(',', '.');
                valC = (float.Parse(strMinVal) * (Int32)Math.Pow(10, x.DecimalNumber));
                strMinVal = x.MaxValue.Replace(',', '.');
                valD = (float.Parse(strMinVal) * (Int32)Math.Pow(10, x.DecimalNumber));

                lonVarType = "SNVT_lev_percent";
            }
            else if (sTypeCode == "0-1 V")
            {
                valA = x.RangeMinPerc;
                valB = x.RangeMaxPerc;

                strMinVal = x.MinValue.Replace(',', '.');
                valC = (float.Parse(strMinVal) * (Int32)Math.Pow(10, x.DecimalNumber));
                strMinVal = x.MaxValue.Replace(',', '.');
                valD = (float.Parse(strMinVal) * (Int32)Math.Pow(10, x.DecimalNumber));

                lonVarType = "SNVT_lev_percent";
            }
            else if (sTypeCode == "0-10 V")
            {
                valA = x.RangeMinPerc;
                valB = x.RangeMaxPerc;

                strMinVal = x.MinValue.Replace(',', '.');
                valC = (float.Parse(strMinVal) * (Int32)Math.Pow(10, x.DecimalNumber));
                strMinVal = x.MaxValue.Replace(',', '.');
                valD = (float.Parse(strMinVal) * (Int32)Math.Pow(10, x.DecimalNumber));

                lonVarType = "SNVT_lev_percent";
            }
            else if (sTypeCode == "0-20 mA")
            {
                valA = x.RangeMinPerc;
                valB = x.RangeMaxPerc;

                strMinVal = x.MinValue.Replace(',', '.');
                valC = (float.Parse(strMinVal) * (Int32)Math.Pow(10, x.DecimalNumber));
                strMinVal = x.MaxValue.Replace(',', '.');
                valD = (float.Parse(strMinVal) * (Int32)Math.Pow(10, x.DecimalNumber));

                lonVarType = "SNVT_lev_percent";
            }
            else if (sTypeCode == "4-20 mA")
            {
                valA = x.RangeMinPerc;
                valB = x.RangeMaxPerc;

                strMinVal = x.MinValue.Replace(',', '.');
                valC = (float.Parse(strMinVal) * (Int32)Math.Pow(10, x.DecimalNumber));
                strMinVal = x.MaxValue.Replace(',', '.');
                valD = (float.Parse(strMinVal) * (Int32)Math.Pow(10, x.DecimalNumber));

                lonVarType = "SNVT_lev_percent";
            }
            else if (sTypeCode == "PT1000")
            {
                valA = x.RangeMinPerc;
                valB = x.RangeMaxPerc;
                valC = 0;
                valD = (Int32)Math.Pow(10, (2 + x.DecimalNumber));

                lonVarType = "SNVT_temp_p";
            }
            else if (sTypeCode == "ONOFF" || sTypeCode == "IOMNG_AI_ONOFF")
            {
                valA = 0;
                valB = 1;
                valC = 0;
                valD = 1;

                lonVarType = "SNVT_lev_percent";
            }
            else if (sTypeCode == "NTC-100K")
            {
                valA = x.RangeMinPerc;
                valB = x.RangeMaxPerc;
                valC = 0;
                valD = (Int32)Math.Pow(10, (2 + x.DecimalNumber));

                lonVarType = "SNVT_temp_p";
            }
            else if (sTypeCode == "NI1000TK5")
            {
                valA = x.RangeMinPerc;
                valB = x.RangeMaxPerc;
                valC = 0;
                valD = (Int32)Math.Pow(10, (2 + x.DecimalNumber));

                lonVarType = "SNVT_temp_p";
            }

            // This block sets the final four scale values whatever branch ran above: 0..1 to 0..1
            // for the two on/off codes, and 0..100 to 0..10^(2+DecimalNumber) for every other
            // code. Only lonVarType comes from the chain above. Example: DecimalNumber 2 gives 0,
            // 100, 0, 10000.
            if (sTypeCode == "ONOFF" || sTypeCode == "IOMNG_AI_ONOFF")
            {
                valA = 0;
                valB = 1;
                valC = 0;
                valD = 1;
            }
            else
            {
                valA = 0;
                valB = 100;
                valC = 0;
                valD = (Int32)Math.Pow(10, (2 + x.DecimalNumber));
            }


            // The return value is always 0, and the callers in this class ignore it.
            return 0;
        }

        /// <summary>
        /// An empty LonWorksExport list means every parameter is exported. Otherwise a parameter is
        /// exported only if some entry has the same VariableName. Entries with a null name are
        /// skipped and never match.
        /// </summary>
        private bool isExportedParam(Parameter x)
        {
            if (Config.LonWorksExport.Count > 0)
            {
                for (int i = 0; i < Config.LonWorksExport.Count; i++)
                {
                    if (Config.LonWorksExport[i].VariableName != null)
                    {
                        if (Config.LonWorksExport[i].VariableName == x.VariableName)
                            return true;
                    }
                }
            }
            else
                return true;

            return false;
        }

        /// <summary>
        /// The 1-based list position of the last status variable that the Modbus status reads
        /// request: selected, not linked, enabled, exported, dependence-valid and of the given
        /// width; 0 when there is none. It closes the last read group.
        /// </summary>
        private int LastStatusVarIx(MCXShapeData mcxdata, bool b32bit)
        {
            int last = 0;
            // The loop runs 1-based so its result can be compared with the 1-based ix of the
            // status descriptor loops. Its filter must agree with the filter in those loops, or
            // the closing branch would be missed or taken too early.
            for (int ix = 1; ix <= mcxdata.ParamList.Count; ix++)
            {
                Parameter q = mcxdata.ParamList[ix - 1];
                if (q.Link < 0 && q.StatusVarSelected && q.Enabled && isExportedParam(q) && ConversionBasic.Is32bitIntVarType(q) == b32bit && UsefulFunctions.IsValidForDependence(mcxdata, q.Dependence))
                    last = ix;
            }
            return last;
        }

        /// <summary>
        /// Takes the node ID from the DefaultValue of the first non-linked parameter labelled "ssa"
        /// or "SEr", or named Params_Sys_NodeID, and falls back to "1". The caller converts the
        /// result with Convert.ToInt32, so a non-numeric default makes the export return FAIL.
        /// </summary>
        string getNodeIDFromMCXData(MCXShapeData mcxdata)
        {
            string NodeID = "1";

            for (int i = 0; i < mcxdata.ParamList.Count; i++)
            {
                if (mcxdata.ParamList[i].Link >= 0)
                    continue;
                if (mcxdata.ParamList[i].Label == "ssa" || mcxdata.ParamList[i].Label == "SEr" || mcxdata.ParamList[i].VariableName == "Params_Sys_NodeID")
                {
                    NodeID = mcxdata.ParamList[i].DefaultValue;
                    break;
                }
            }
            return NodeID;
        }

        /// <summary>
        /// Estimates how many LonWorks function blocks the export needs, for the Bridge title. It
        /// counts exported variables and a second figure that adds alarms and active I/O points,
        /// then divides by the block size.
        /// </summary>
        int getNumOfFB(MCXShapeData mcxdata, int NumberOfDevices)
        {
            int variables = 0;
            int alarmCount = 0;
            int numOfFB = 0;

            // Count the number of active parameters
            for (int i = 1; i <= mcxdata.ParamList.Count; i++)
            {
                Parameter x = mcxdata.ParamList[i - 1];

                // Linked parameters (Link >= 0) are left out here and everywhere else in this
                // class.
                if (x.Link >= 0)
                    continue;

                if (UsefulFunctions.IsValidForDependence(mcxdata, x.Dependence))
                {
                    // Counts parameters that are enabled, not hidden, exported and
                    // gateway-selected. Status variables are not excluded here, so they can also
                    // be counted again by the loop further down.
                    if ((x.Enabled == true) && !isHiddenVar(x) && isExportedParam(x) && (x.GatewaySelected == true))
                    {
                        variables++;
                    }
                }
            }

            // Count the number of active alarms
            if (Config.ExportAlarmsAsPackedArray)
            {
                for (int i = 0; i < mcxdata.AlarmList.Count; i++)
                {
                    Alarm a = mcxdata.AlarmList[i];

                    if (UsefulFunctions.IsValidForDependence(mcxdata, a.Dependence))
                    {
                        if (a.AlarmEnabled == "1")
                        {
                            alarmCount++;
                        }
                    }
                }
            }
            else
            {
                // In unpacked mode every dependence-valid alarm is counted, whether or not it is
                // enabled.
                for (int i = 0; i < mcxdata.AlarmList.Count; i++)
                {
                    Alarm a = mcxdata.AlarmList[i];

                    if (UsefulFunctions.IsValidForDependence(mcxdata, a.Dependence))
                    {
                        alarmCount++;
                    }
                }
            }

            // Count the number of active Digital Inputs
            for (int ix = 1; ix <= mcxdata.DigitalInputInstance.AvailableDigitalInputNumber; ix++)
            {

                // AvailableDigitalInputNumber must not exceed the length of DIConfigList, or the
                // cast loop runs past the end. The names "", DI_Not_Used and Not_Used_DI mark
                // unused slots.
                DigitalIOConfig x = (DigitalIOConfig)mcxdata.DigitalInputInstance.DIConfigList[ix - 1];
                if (x.VariableName != "" && x.VariableName != "DI_Not_Used" && x.VariableName != "Not_Used_DI")
                {
                    alarmCount++;
                }
            }

            // Count the number of active Digital Outputs
            for (int ix = 1; ix <= mcxdata.DigitalOutputInstance.AvailableDigitalOutputNumber; ix++)
            {
                DigitalIOConfig x = (DigitalIOConfig)mcxdata.DigitalOutputInstance.DOConfigList[ix - 1];
                if (x.VariableName != "" && x.VariableName != "DO_Not_Used" && x.VariableName != "Not_Used_DO")
                {
                    alarmCount++;
                }
            }

            // Count the number of active Analog Input
            for (int ix = 1; ix <= mcxdata.AnalogInputInstance.AvailableAnalogInputNumber; ix++)
            {
                // Analog inputs count only with a variable name and a type code other than "NO".
                // The writing loops use the same test.
                AnalogInputConfig x = (AnalogInputConfig)mcxdata.AnalogInputInstance.AIConfigList[ix - 1];

                if (!string.IsNullOrEmpty(x.VariableName) && !string.IsNullOrEmpty(x.TypeCode) && x.TypeCode != "NO")
                {
                    alarmCount++;
                }
            }

            // Count the number of active Analog Outputs
            for (int ix = 1; ix <= mcxdata.AnalogOutputInstance.AvailableAnalogOutputNumber; ix++)
            {
                AnalogOutputConfig x = (AnalogOutputConfig)mcxdata.AnalogOutputInstance.AOConfigList[ix - 1];

                if (!string.IsNullOrEmpty(x.VariableName) && !string.IsNullOrEmpty(x.TypeCode) && x.TypeCode != "NO")
                {
                    alarmCount++;
                }
            }

            // Status variables are counted again here without the hide check, since a status
            // variable yields its own nvo and nvi pair.
            for (int i = 0; i < mcxdata.ParamList.Count; i++)
            {
                Parameter x = mcxdata.ParamList[i];
                if (x.Link >= 0)
                    continue;
                if (!x.StatusVarSelected)
                    continue;
                if (UsefulFunctions.IsValidForDependence(mcxdata, x.Dependence))
                {
                    if ((mcxdata.ParamList[i].Enabled == true) && isExportedParam(x) && (mcxdata.ParamList[i].GatewaySelected == true))
                    {
                        variables++;
                    }
                }
            }

            // Estimates how many function blocks the bridge title needs. Each parameter and status
            // variable counts twice because it yields both an nvo and an nvi. Example: 10
            // variables, 30 alarms or I/O points, 2 devices gives ((10*2 + 30) / 200 + 1) * 2 = 2.
            // Integer division truncates, and the +1 keeps at least 1 block per device, since each
            // device starts a new block.
            numOfFB = ((variables * 2 + alarmCount) / lLonFB.GetDefaultFB_Entry() + 1) * NumberOfDevices;

            return numOfFB;
        }

        /// <summary>
        /// Returns the input if it is valid ASCII. Otherwise it builds "label - description idx",
        /// and if that is still not ASCII it returns "description idx". Example: a non-ASCII text
        /// for label "r01", description "Parameter" and idx 5 becomes "r01 - Parameter 5".
        /// </summary>
        private string CheckValidASCIIString(string sInput, string sLabel, string sDescription, int idx)
        {
            string sOutput = sInput;

            if (!UsefulFunctions.IsValidASCIIString(sOutput))
            {
                sOutput = sLabel + " - " + sDescription + " " + idx.ToString();
                if (!UsefulFunctions.IsValidASCIIString(sOutput))
                    sOutput = sDescription + " " + idx.ToString();
            }

            return sOutput;
        }

        /// <summary>
        /// Writes the whole configuration file and returns OK (1) or FAIL (-1). Any exception
        /// inside the try, whether from parsing, indexing or file I/O, ends the export with FAIL.
        /// The text written before that point remains in the file, because disposing the writer
        /// flushes it.
        /// </summary>
        public int SaveToLonWorks(MCXShapeData mcxdata, string cFileName)
        {
            // Stored on the instance so setAIRangeValues can resolve analog input types.
            mcxData = mcxdata;

            int ix;
            // With pad 1, PadRight changes only empty strings, into one space. The columns are in
            // effect written unpadded and separated by sb.
            int pad = 1;
            string sb = ", ";

            // These are slot counts, not counts of used slots. The analog arrays are sized per
            // slot, and each input keeps its slot index as its offset.
            int AIcount = mcxdata.AnalogInputInstance.AvailableAnalogInputNumber;
            int AOcount = mcxdata.AnalogOutputInstance.AvailableAnalogOutputNumber;
            int DIcount = mcxdata.DigitalInputInstance.AvailableDigitalInputNumber;
            int DOcount = mcxdata.DigitalOutputInstance.AvailableDigitalOutputNumber;

            int PACount = 0;
            int StartPMBAddr = 0;

            // PACount counts non-linked, dependence-valid, non-status parameters whether or not
            // they are enabled or exported. The order of this list sets the offsets in every PA
            // data array, and the translation and server loops repeat this filter to stay aligned
            // with it.
            for (ix = 0; ix < mcxdata.ParamList.Count; ix++)
            {
                Parameter p = mcxdata.ParamList[ix];
                if (p.Link >= 0)
                    continue;
                if (UsefulFunctions.IsValidForDependence(mcxdata, p.Dependence) == false)
                    continue;
                if (p.StatusVarSelected == true)
                    continue;
                PACount++;
                // The block reads assume the counted parameters sit at consecutive Modbus
                // addresses starting here. A ModbusIndex of 0 is treated as not yet set, so the
                // next nonzero index is taken.
                if (StartPMBAddr == 0) StartPMBAddr = p.ModbusIndex;
            }

            int PACnt = PACount;
            int AACount = 0;
            int AcStartPMBAddr = 0;
            for (ix = 0; ix < mcxdata.AlarmList.Count; ix++)
            {
                Alarm p = mcxdata.AlarmList[ix];

                if (UsefulFunctions.IsValidForDependence(mcxdata, p.Dependence) == false)
                    continue;
                AACount++;

                // AcStartPMBAddr ends as the lowest nonzero ModbusIndex among the dependence-valid
                // alarms, with 0 again meaning unset. The packed alarm read and the coil bit
                // positions start from it.
                if (AcStartPMBAddr == 0) AcStartPMBAddr = p.ModbusIndex;
                else if (p.ModbusIndex < AcStartPMBAddr)
                    AcStartPMBAddr = p.ModbusIndex;
            }

            int AACnt = AACount;
            // Integer division rounds down. Example: 17 alarms give 1 + 16 / 16 = 2, and 0 alarms
            // give 1 + (-1) / 16 = 1, because C# truncates toward zero.
            int AACntA = 1 + (AACnt - 1) / 16;
            // Counts every non-linked, dependence-valid status variable, whether or not it is
            // enabled or exported. The SA and SB array sizes are derived from this count.
            int StatusVarCount = 0;
            for (ix = 0; ix < mcxdata.ParamList.Count; ix++)
            {
                Parameter p = mcxdata.ParamList[ix];

                if (p.Link >= 0)
                    continue;
                if (!p.StatusVarSelected)
                    continue;
                if (UsefulFunctions.IsValidForDependence(mcxdata, p.Dependence) == false)
                    continue;
                StatusVarCount++;
            }

            int SACount = StatusVarCount;
            int SACount32 = 0;
            int SACountPack = 0;

            // Splits the status variables into 32-bit ones (SB arrays) and the rest (SA arrays).
            // Example: 5 status variables of which 2 are 32-bit give SACount32 2 and SACountPack
            // 3.
            for (ix = 0; ix < mcxdata.ParamList.Count; ix++)
            {
                if (mcxdata.ParamList[ix].Link >= 0)
                    continue;
                if (!mcxdata.ParamList[ix].StatusVarSelected)
                    continue;
                if (UsefulFunctions.IsValidForDependence(mcxdata, mcxdata.ParamList[ix].Dependence) == false)
                    continue;

                if (ConversionBasic.Is32bitIntVarType(mcxdata.ParamList[ix]))
                    SACount32++;
            }
            SACountPack = SACount - SACount32;

            // Prefixes written at the start of each section's lines. All are empty here, so the
            // lines start directly with their first field.
            string sStr1 = "";
            string sStr2 = "";
            string sStr3 = "";
            string sStr4 = "";
            string sStr5 = "";
            string sStr6 = "";
            string sStr7 = "";
            // The four I/O values fill the Scan_Interval column of the client read descriptors,
            // written as "02". Status_LonMarkSlots caps a status read group at 30 members.
            int AI_LonMarkSlots = 2;
            int AO_LonMarkSlots = 2;
            int DI_LonMarkSlots = 2;
            int DO_LonMarkSlots = 2;
            Int32 Status_LonMarkSlots = 30;

            // The en-US culture makes float formatting and float.Parse use a decimal point. The
            // setting stays on the current thread after the method returns.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);

            // Prepare the process for writing to file
            try
            {
                // This StreamWriter constructor creates the file or overwrites an existing one.
                using (StreamWriter sw = new StreamWriter(cFileName))
                {
                    int NumberOfDevices = 1;
                    int TotalFBCount = 0;
                    Int32 DeviceIndex;
                    System.Collections.Generic.List<int> UnitList = new System.Collections.Generic.List<int>();

                    // In multi-unit mode the unit list is split on ';' or ','. Example: "1;2,5"
                    // gives units 1, 2 and 5, so NumberOfDevices is 3. An empty piece, as in
                    // "1;;2", makes Convert.ToInt32 throw, and the export returns FAIL.
                    if (mcxdata.GatewayData.LonWorksEnableMultiUnit && mcxdata.GatewayData.LonWorksUnitList.Trim() != string.Empty)
                    {
                        string[] sArray = mcxdata.GatewayData.LonWorksUnitList.Split(new char[] { ';', ',' });
                        // Split always returns at least one element, so this test always succeeds.
                        if (sArray.Length > 0)
                        {
                            for (Int32 i = 0; i < sArray.Length; i++)
                                UnitList.Add(System.Convert.ToInt32(sArray[i].Trim()));
                            NumberOfDevices = UnitList.Count;
                        }
                    }
                    else
                    {
                        // With a single device, the unit ID comes from the node ID parameter of
                        // the model, and NumberOfDevices stays 1.
                        UnitList.Add(System.Convert.ToInt32(getNodeIDFromMCXData(mcxdata)));
                    }

                    // The block count is computed before any writing because it goes into the
                    // Bridge title line below.
                    TotalFBCount = getNumOfFB(mcxdata, NumberOfDevices);

                    sw.WriteLine("//");
                    sw.WriteLine("// ProtoCessor LonWorks configuration file");
                    sw.WriteLine("// Created by MCXShape ver. " + Program.ProgramShortVer);
                    sw.WriteLine("// WARNING: This file is automatically generated and overwritten !");
                    sw.WriteLine("//");
                    sw.WriteLine();
                    sw.WriteLine("//--------------------------------------------------------------------------------");
                    sw.WriteLine("// Common Information");
                    sw.WriteLine("//");
                    sw.WriteLine("Bridge");
                    sw.WriteLine("Title,                             System_Address");
                    // The bracketed number is TotalFBCount. The rest of the title is fixed text.
                    sw.WriteLine("\"&3.3@0Node,521[" + TotalFBCount + "]Device;MCX_LON_GW\", 11");
                    sw.WriteLine();
                    sw.WriteLine("//--------------------------------------------------------------------------------");
                    sw.WriteLine("// Client Side Connections");
                    sw.WriteLine("//");
                    sw.WriteLine("Connections");
                    sw.WriteLine("Port , Baud  , Parity , Data_Bits , Stop_Bits , Protocol    , Poll_Delay");
                    // All devices share this one serial port, so every client node below refers to
                    // S1.
                    sw.WriteLine("S1   , 19200 , None   , 8         , 1         , Modbus_RTU  , 0.100s");
                    sw.WriteLine();

                    // Each device gets the same array sizes, moves and descriptors, built from the
                    // same model. Only the two-digit suffix, the Modbus node name and the unit ID
                    // change.
                    for (DeviceIndex = 1; DeviceIndex <= NumberOfDevices; DeviceIndex++)
                    {
                        // Every device is published through this one LonWorks server node, so the
                        // network variable names carry the device suffix to stay unique.
                        String NodeCode = "LON_DEV_1";
                        // Example: DeviceIndex 2 gives "MOD_DEV_02".
                        String NodeName = ("MOD_DEV_" + DeviceIndex.ToString("00")).PadRight(pad);

                        #region EXPORT_DATA_ARRAYS

                        sw.WriteLine("//--------------------------------------------------------------------------------");
                        sw.WriteLine("// Device #" + DeviceIndex.ToString("00").PadRight(pad));
                        sw.WriteLine("//");
                        sw.WriteLine("//--------------------------------------------------------------------------------");
                        sw.WriteLine("Data_Arrays");
                        sw.WriteLine("Data_Array_Name, Data_Format, Data_Array_Length");
                        // The dummy array is written only once. The node object variables written
                        // for device 1 use offsets 50 and 00 inside its 100 entries.
                        if (DeviceIndex == 1)
                        {
                            sw.WriteLine("dummy,           Float,       100");
                        }
                        sw.WriteLine();
                        sw.WriteLine("//--------------------------------------------------------------------------------");
                        sw.WriteLine("// Client Side - ModBus");
                        sw.WriteLine("//");
                        sw.WriteLine();
                        sw.WriteLine("//--------------------------------------------------------------------------------");
                        sw.WriteLine("// Client Side Nodes (Address_Type: PDU: 0 - 65535, ADU: 1 - 65536)");
                        sw.WriteLine("//");
                        sw.WriteLine("Nodes");
                        sw.WriteLine("Node_Name   , Node_ID  , Protocol   , Port , Address_Type , Timeout , Retries , Recovery_Interval");
                        // UnitList holds one unit ID per device, in device order, so index
                        // DeviceIndex - 1 picks the ID for this device.
                        sw.WriteLine(NodeName + "  , " + UnitList[DeviceIndex - 1].ToString("") + "       , Modbus_RTU , S1   , ADU          , 2       , 2       , 10");
                        sw.WriteLine();
                        sw.WriteLine("Data_Arrays");
                        sw.WriteLine("Data_Array_Name".PadRight(pad) + sb + "Data_Format".PadRight(pad) + sb + "Data_Array_Length".PadRight(pad));
                        // DA_M_* arrays hold the registers read over Modbus. Each one is sized to
                        // match its server-side twin so the moves below can copy with the same
                        // offsets.
                        sw.WriteLine(sStr1 + "DA_M_IO_W_PA_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "Sint16".PadRight(pad) + sb + PACount.ToString("00").PadRight(pad));
                        if (Config.ExportAlarmsAsPackedArray)
                        {
                            // In packed mode the size is in 16-bit words. Coil mode rounds to
                            // whole 32-bit groups: 40 alarms give (1 + 40 / 32) * 2 = 4 words,
                            // while register mode gives 1 + 40 / 16 = 3 words. An exact multiple
                            // still adds a group, so 32 alarms in coil mode give 4 words.
                            if (Config.ExportAlarmsAsCoil)
                                sw.WriteLine(sStr2 + "DA_M_IO_W_AA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "Sint16".PadRight(pad) + sb + ((1 + AACnt / 32) * 2).ToString("00").PadRight(pad));
                            else
                                sw.WriteLine(sStr2 + "DA_M_IO_W_AA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "Sint16".PadRight(pad) + sb + (1 + AACnt / 16).ToString("00").PadRight(pad));
                        }
                        else
                        {
                            // Unpacked alarms take one register each, in the order of the
                            // dependence-valid alarm list.
                            sw.WriteLine(sStr2 + "DA_M_IO_W_AA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "Sint16".PadRight(pad) + sb + AACount.ToString("00").PadRight(pad));
                        }
                        sw.WriteLine(sStr3 + "DA_M_IO_W_AI_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "Sint16".PadRight(pad) + sb + AIcount.ToString("00").PadRight(pad));
                        sw.WriteLine(sStr4 + "DA_M_IO_W_AO_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "Sint16".PadRight(pad) + sb + AOcount.ToString("00").PadRight(pad));
                        // Two registers give the 32 bits that the Bit_Extract moves below unpack.
                        sw.WriteLine(sStr5 + "DA_M_IO_W_DI_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "Sint16".PadRight(pad) + sb + "2".PadRight(pad));
                        sw.WriteLine(sStr6 + "DA_M_IO_W_DO_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "Sint16".PadRight(pad) + sb + "2".PadRight(pad));
                        if (SACountPack > 0) sw.WriteLine(sStr7 + "DA_M_IO_W_SA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "Sint16".PadRight(pad) + sb + SACountPack.ToString("00").PadRight(pad));
                        // Each 32-bit status value needs two Sint16 words on the Modbus side.
                        // Example: 3 values give 6 words.
                        if (SACount32 > 0) sw.WriteLine(sStr7 + "DA_M_IO_W_SB_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "Sint16".PadRight(pad) + sb + (SACount32 * 2).ToString("00").PadRight(pad));

                        sw.WriteLine();
                        sw.WriteLine("//--------------------------------------------------------------------------------");
                        sw.WriteLine("// Server Side - LonWorks");
                        sw.WriteLine("//");
                        sw.WriteLine("Data_Arrays");
                        sw.WriteLine("Data_Array_Name".PadRight(pad) + sb + "Data_Format".PadRight(pad) + sb + "Data_Array_Length".PadRight(pad));
                        // DA_L_IN arrays feed the LonWorks outputs (nvo), and DA_L_OU arrays
                        // receive the LonWorks inputs (nvi). The moves below copy Modbus data into
                        // the IN arrays and values from the OU arrays back into the DA_M arrays.
                        sw.WriteLine(sStr1 + "DA_L_IN_W_PA_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "Sint16".PadRight(pad) + sb + PACount.ToString("00").PadRight(pad));
                        sw.WriteLine(sStr1 + "DA_L_OU_W_PA_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "Sint16".PadRight(pad) + sb + PACount.ToString("00").PadRight(pad));
                        if (Config.ExportAlarmsAsPackedArray)
                        {
                            // In packed mode the server alarm array is a bit array sized to whole
                            // words. Example: 40 alarms give 32 * 2 = 64 bits in coil mode and 16
                            // * 3 = 48 bits in register mode.
                            if (Config.ExportAlarmsAsCoil)
                                sw.WriteLine(sStr2 + "DA_L_IO_W_AA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "Bit".PadRight(pad) + sb + (32 * (1 + AACnt / 32)).ToString("00").PadRight(pad));
                            else
                                sw.WriteLine(sStr2 + "DA_L_IO_W_AA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "Bit".PadRight(pad) + sb + (16 * (1 + AACnt / 16)).ToString("00").PadRight(pad));
                        }
                        else
                        {
                            sw.WriteLine(sStr2 + "DA_L_IO_W_AA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "Sint16".PadRight(pad) + sb + AACount.ToString("00").PadRight(pad));
                        }
                        sw.WriteLine(sStr3 + "DA_L_IO_W_AI_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "Sint16".PadRight(pad) + sb + AIcount.ToString("00").PadRight(pad));
                        sw.WriteLine(sStr4 + "DA_L_IO_W_AO_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "Sint16".PadRight(pad) + sb + AOcount.ToString("00").PadRight(pad));
                        // 32 bits match the two registers read for the digital inputs and outputs.
                        sw.WriteLine(sStr5 + "DA_L_IO_W_DI_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "Bit".PadRight(pad) + sb + "32".PadRight(pad));
                        sw.WriteLine(sStr6 + "DA_L_IO_W_DO_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "Bit".PadRight(pad) + sb + "32".PadRight(pad));
                        if (SACountPack > 0) sw.WriteLine(sStr7 + "DA_L_IN_W_SA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "Sint16".PadRight(pad) + sb + SACountPack.ToString("00").PadRight(pad));
                        // The server side holds each 32-bit status value as one Sint32, so these
                        // arrays have half as many entries as the client SB array.
                        if (SACount32 > 0) sw.WriteLine(sStr7 + "DA_L_IN_W_SB_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "Sint32".PadRight(pad) + sb + SACount32.ToString("00").PadRight(pad));
                        if (SACountPack > 0) sw.WriteLine(sStr7 + "DA_L_OU_W_SA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "Sint16".PadRight(pad) + sb + SACountPack.ToString("00").PadRight(pad));
                        if (SACount32 > 0) sw.WriteLine(sStr7 + "DA_L_OU_W_SB_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "Sint32".PadRight(pad) + sb + SACount32.ToString("00").PadRight(pad));
                        sw.WriteLine();

                        #endregion

                        #region EXPORT_TRANSLATIONS

                        sw.WriteLine();
                        sw.WriteLine("//--------------------------------------------------------------------------------");
                        sw.WriteLine("// Translations");
                        sw.WriteLine("//");
                        sw.WriteLine("Moves");
                        // The "" at the end is the terminator that printHeader needs.
                        String[] columns = new String[]{
					"Function",
					"Source_Data_Array",
					"Source_Offset",
					"Target_Data_Array",
					"Target_Offset",
					"Length",
					"Scan_Interval",
					""};
                        printHeader(columns, sw, pad, sb);
                        // One bulk move copies all PACount parameter registers from the Modbus
                        // array into the LonWorks input array, with scan interval 1.
                        sw.WriteLine(sStr1 + "Move_Only".PadRight(pad) + sb + "DA_M_IO_W_PA_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "00".PadRight(pad) + sb + "DA_L_IN_W_PA_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "00".PadRight(pad) + sb + PACount.ToString("00").PadRight(pad) + sb + "1");
                        // paIndex counts the same parameter set as PACount, so it equals the
                        // parameter's offset in both PA arrays. Only exported, gateway-selected
                        // parameters get a one-register move back from DA_L_OU_W_PA, but every
                        // counted parameter still advances the offset.
                        int paIndex = -1;
                        for (ix = 1; ix <= mcxdata.ParamList.Count; ix++)
                        {
                            Parameter p = mcxdata.ParamList[ix - 1];
                            if (p.Link >= 0)
                                continue;
                            if (UsefulFunctions.IsValidForDependence(mcxdata, p.Dependence) == false) continue;
                            if (p.StatusVarSelected == true)
                                continue;
                            paIndex++;
                            if (isExportedParam(p) && (p.GatewaySelected == true))
                                sw.WriteLine(sStr1 + "Move_Only".PadRight(pad) + sb + "DA_L_OU_W_PA_" + DeviceIndex.ToString("00").PadRight(pad) + sb + paIndex.ToString("00").PadRight(pad) + sb + "DA_M_IO_W_PA".PadRight(pad) + "_" + DeviceIndex.ToString("00").PadRight(pad) + sb + paIndex.ToString("00").PadRight(pad) + sb + "01".PadRight(pad) + sb + "1");
                        }
                        if (!Config.ExportAlarmsAsPackedArray)
                            sw.WriteLine(sStr2 + "Move_Only".PadRight(pad) + sb + "DA_M_IO_W_AA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "00".PadRight(pad) + sb + "DA_L_IO_W_AA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "00".PadRight(pad) + sb + AACount.ToString("00").PadRight(pad));
                        else
                        {
                            // Bit_Extract spreads the packed alarm words into the bit array. The
                            // length is given in bits and equals the size of the server array.
                            if (Config.ExportAlarmsAsCoil)
                                sw.WriteLine(sStr2 + "Bit_Extract".PadRight(pad) + sb + "DA_M_IO_W_AA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "00".PadRight(pad) + sb + "DA_L_IO_W_AA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "00".PadRight(pad) + sb + (32 * (1 + AACnt / 32)).ToString("00").PadRight(pad) + sb + "1");  // save from ProtoCessor to LON
                            else
                                sw.WriteLine(sStr2 + "Bit_Extract".PadRight(pad) + sb + "DA_M_IO_W_AA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "00".PadRight(pad) + sb + "DA_L_IO_W_AA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "00".PadRight(pad) + sb + (16 * (1 + AACnt / 16)).ToString("00").PadRight(pad) + sb + "1");  // save from ProtoCessor to LON
                        }
                        sw.WriteLine(sStr3 + "Move_Only".PadRight(pad) + sb + "DA_M_IO_W_AI_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "00".PadRight(pad) + sb + "DA_L_IO_W_AI_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "00".PadRight(pad) + sb + AIcount.ToString("00").PadRight(pad) + sb + "1");  // save from ProtoCessor to LON
                        sw.WriteLine(sStr4 + "Move_Only".PadRight(pad) + sb + "DA_M_IO_W_AO_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "00".PadRight(pad) + sb + "DA_L_IO_W_AO_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "00".PadRight(pad) + sb + AOcount.ToString("00").PadRight(pad) + sb + "1");  // save from ProtoCessor to LON
                        // The 32 digital input bits are unpacked from the two registers. Digital
                        // outputs below are handled the same way.
                        sw.WriteLine(sStr5 + "Bit_Extract".PadRight(pad) + sb + "DA_M_IO_W_DI_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "00".PadRight(pad) + sb + "DA_L_IO_W_DI_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "00".PadRight(pad) + sb + "32".PadRight(pad) + sb + "1");  // save from ProtoCessor to LON
                        sw.WriteLine(sStr6 + "Bit_Extract".PadRight(pad) + sb + "DA_M_IO_W_DO_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "00".PadRight(pad) + sb + "DA_L_IO_W_DO_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "00".PadRight(pad) + sb + "32".PadRight(pad) + sb + "1");  // save from ProtoCessor to LON

                        if (SACountPack > 0) sw.WriteLine(sStr7 + "Move_Only".PadRight(pad) + sb + "DA_M_IO_W_SA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "00".PadRight(pad) + sb + "DA_L_IN_W_SA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "00".PadRight(pad) + sb + SACountPack.ToString("00").PadRight(pad) + sb + "1"); // save from ProtoCessor to LON
                        // Join_Int32 combines pairs of Sint16 words into Sint32 values. The length
                        // is the number of 32-bit values, not words.
                        if (SACount32 > 0) sw.WriteLine(sStr7 + "Join_Int32".PadRight(pad) + sb + "DA_M_IO_W_SB_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "00".PadRight(pad) + sb + "DA_L_IN_W_SB_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "00".PadRight(pad) + sb + SACount32.ToString("00").PadRight(pad) + sb + "1"); // save from ProtoCessor to LON

                        // devA and devB are the offsets within the SA and SB arrays. Split_Int32
                        // writes each value back as a word pair at devB * 2. Example: the third
                        // 32-bit status value has server offset 2 and client offset 4.
                        int devA = -1;
                        int devB = -1;
                        for (ix = 1; ix <= mcxdata.ParamList.Count; ix++)
                        {
                            Parameter p = mcxdata.ParamList[ix - 1];
                            if (p.Link >= 0)
                                continue;
                            if (p.StatusVarSelected == false)
                                continue;
                            if (isExportedParam(p) && UsefulFunctions.IsValidForDependence(mcxdata, p.Dependence))
                            {
                                if (!ConversionBasic.Is32bitIntVarType(p))
                                {
                                    devA++;
                                    sw.WriteLine(sStr7 + "Move_Only".PadRight(pad) + sb + "DA_L_OU_W_SA_" + DeviceIndex.ToString("00").PadRight(pad) + sb + devA.ToString("00").PadRight(pad) + sb + "DA_M_IO_W_SA_" + DeviceIndex.ToString("00").PadRight(pad) + sb + devA.ToString("00").PadRight(pad) + sb + "01".PadRight(pad) + sb + "1");
                                }
                                else
                                {
                                    devB++;
                                    sw.WriteLine(sStr7 + "Split_Int32".PadRight(pad) + sb + "DA_L_OU_W_SB_" + DeviceIndex.ToString("00").PadRight(pad) + sb + devB.ToString("00").PadRight(pad) + sb + "DA_M_IO_W_SB_" + DeviceIndex.ToString("00").PadRight(pad) + sb + (devB * 2).ToString("00").PadRight(pad) + sb + "01".PadRight(pad) + sb + "1");
                                }
                            }
                        }
                        #endregion

                        #region EXPORT_MAP_DESCRIPTORS
                        sw.WriteLine();
                        sw.WriteLine("//--------------------------------------------------------------------------------");
                        sw.WriteLine("// Client Side Map Descriptors");
                        sw.WriteLine("//");
                        sw.WriteLine("// Parameters");
                        sw.WriteLine(sStr1 + "Map_Descriptors");
                        // curAddr is the 1-based position of the block's first parameter, and
                        // nRegNum is the block length, at most numParmToRead.
                        Int32 curAddr = 0;
                        Int32 nRegNum = 0;
                        columns = new String[]{
                        sStr1 + "Map_Descriptor_Name",
                        "Data_Array_Name",
                        "Data_Array_Offset",
                        "Function",
                        "Node_Name",
                        "Data_Type",
                        "Address",
                        "Length",
                        "Scan_Interval",
					    ""};
                        printHeader(columns, sw, pad, sb);

                        // row numbers the read blocks as Prm_M_IN_BLK01, Prm_M_IN_BLK02 and so on.
                        int row = 0;
                        // Parameters are read in blocks of up to numParmToRead registers. Example:
                        // PACount 70 gives blocks at nIndex 1, 33 and 65 with lengths 32, 32 and
                        // 6. Data offsets are nIndex-1 and addresses are StartPMBAddr-1+nIndex.
                        for (int nIndex = 1; nIndex <= PACount; nIndex += numParmToRead)
                        {
                            row++;
                            curAddr = nIndex;
                            nRegNum = (PACount - nIndex + 1) < numParmToRead ? (PACount - nIndex + 1) : numParmToRead;
                            sw.WriteLine(sStr1 + ("Prm_M_IN_BLK" + row.ToString("00")).PadRight(pad) + sb + "DA_M_IO_W_PA_" + DeviceIndex.ToString("00").PadRight(pad) + sb + (curAddr - 1).ToString("00").PadRight(pad) + sb + "RDBC".PadRight(pad) + sb + NodeName.PadRight(pad) + sb + "Holding_Register".PadRight(pad) + sb + (StartPMBAddr - 1 + curAddr).ToString("00").PadRight(pad) + sb + nRegNum.ToString("00").PadRight(pad) + sb + AI_LonMarkSlots.ToString("00").PadRight(pad));
                        }

                        sw.WriteLine();
                        sw.WriteLine("// Alarm Active");
                        sw.WriteLine(sStr2 + "Map_Descriptors");
                        columns = new String[]{
                        sStr2 + "Map_Descriptor_Name",
                        "Data_Array_Name",
                        "Data_Array_Offset",
                        "Function",
                        "Node_Name",
                        "Data_Type",
                        "Address",
                        "Length",
                        "Scan_Interval",
					    ""};
                        printHeader(columns, sw, pad, sb);
                        // Packed alarms are read in a single request starting at AcStartPMBAddr.
                        // Its length 1 + AACnt / 16 registers is used in both coil and register
                        // modes.
                        if (Config.ExportAlarmsAsPackedArray)
                        {
                            sw.WriteLine(sStr2 +
                                ("CMD_AA_" + DeviceIndex.ToString("00").PadRight(pad) + "_00").PadRight(pad) + sb + "DA_M_IO_W_AA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + "00".PadRight(pad) + sb + "RDBC".PadRight(pad) + sb +
                                NodeName.PadRight(pad) + sb + "Holding_Register".PadRight(pad) + sb + AcStartPMBAddr.ToString("00").PadRight(pad) + sb + (1 + AACnt / 16).ToString("00").PadRight(pad) + sb + DI_LonMarkSlots.ToString("00").PadRight(pad));
                        }
                        else
                        {
                            // aaOffset starts at -1 so the first dependence-valid alarm lands at
                            // offset 0. Each enabled, visible alarm is read as one register at its
                            // own ModbusIndex.
                            int aaOffset = -1;
                            for (ix = 1; ix <= mcxdata.AlarmList.Count; ix++)
                            {
                                Alarm p = mcxdata.AlarmList[ix - 1];
                                if (UsefulFunctions.IsValidForDependence(mcxdata, p.Dependence)) aaOffset++;
                                if ((UsefulFunctions.IsValidForDependence(mcxdata, p.Dependence))
                                    && p.AlarmEnabled == "1" && !isHiddenVar(p))
                                {
                                    // The data offset is the alarm's position among dependence-valid
                                    // alarms, including disabled or hidden ones, so it lines up with
                                    // the LonWorks offsets written later.
                                    sw.WriteLine(sStr2 + ("CMD_AA_" + DeviceIndex.ToString("00").PadRight(pad) + "_" + p.Label).PadRight(pad) + sb + "DA_M_IO_W_AA_" + DeviceIndex.ToString("00").PadRight(pad).PadRight(pad) + sb + aaOffset.ToString("00").PadRight(pad) + sb + "RDBC".PadRight(pad) + sb + NodeName.PadRight(pad) + sb + "Holding_Register".PadRight(pad) + sb + p.ModbusIndex.ToString("00").PadRight(pad) + sb + "01".PadRight(pad) + sb + DI_LonMarkSlots.ToString("00").PadRight(pad));
                                }
                            }
                        }

                        sw.WriteLine();
                        sw.WriteLine("// Analog Input");
                        sw.WriteLine(sStr3 + "Map_Descriptors");
                        columns = new String[]{
                        sStr3 + "Map_Descriptor_Name",
                        "Data_Array_Name",
                        "Data_Array_Offset",
                        "Function",
                        "Node_Name",
                        "Data_Type",
                        "Address",
                        "Length",
                        "Scan_Interval",
					    ""};
                        printHeader(columns, sw, pad, sb);
                        // The offset is the slot index ix - 1, and the register address is
                        // BaseAIIndex + ix. Example: BaseAIIndex 100 and ix 3 give offset 02 and
                        // address 103.
                        for (ix = 1; ix <= AIcount; ix++)
                        {

                            AnalogInputConfig x = mcxdata.AnalogInputInstance.AIConfigList[ix - 1];
                            if (!string.IsNullOrEmpty(x.VariableName) && !string.IsNullOrEmpty(x.TypeCode) && x.TypeCode != "NO")
                            {
                                // The scale values set here are not used in the client row. The
                                // call can still throw on an unparsable range value, which makes
                                // the export return FAIL.
                                setAIRangeValues(x);
                                sw.WriteLine(sStr3 + ("CMD_AI_" + DeviceIndex.ToString("00") + "_" + ix.ToString("00")).PadRight(pad) + sb + "DA_M_IO_W_AI_" + DeviceIndex.ToString("00").PadRight(pad) + sb + (ix - 1).ToString("00").PadRight(pad) + sb + "RDBC".PadRight(pad) + sb + NodeName.PadRight(pad) + sb + "Holding_Register".PadRight(pad) + sb + (Config.BaseAIIndex + ix).ToString("00").PadRight(pad) + sb + "01".PadRight(pad) + sb + AO_LonMarkSlots.ToString("00").PadRight(pad));
                            }
                        }

                        sw.WriteLine();
                        sw.WriteLine("// Digital Input");
                        sw.WriteLine(sStr5 + "Map_Descriptors");
                        columns = new String[]{
                        sStr5 + "Map_Descriptor_Name",
                        "Data_Array_Name",
                        "Data_Array_Offset",
                        "Function",
                        "Node_Name",
                        "Data_Type",
                        "Address",
                        "Length",
                        "Scan_Interval",
					    ""};
                        printHeader(columns, sw, pad, sb);
                        // A single descriptor reads two registers starting at BaseDIIndex + 1 for
                        // all digital inputs, whatever DIcount is.
                        sw.WriteLine(sStr5 + "CMD_DI_" + DeviceIndex.ToString("00") + "_00".PadRight(pad) + sb + "DA_M_IO_W_DI_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "00".PadRight(pad) + sb + "RDBC".PadRight(pad) + sb + NodeName.PadRight(pad) + sb + "Holding_Register".PadRight(pad) + sb + (Config.BaseDIIndex + 1).ToString("00").PadRight(pad) + sb + "02".PadRight(pad) + sb + DI_LonMarkSlots.ToString("00").PadRight(pad));

                        sw.WriteLine();
                        sw.WriteLine("// Analog Output");
                        sw.WriteLine(sStr4 + "Map_Descriptors");
                        // This header has no Scan_Interval column, which matches the analog output
                        // rows below.
                        columns = new String[]{
                        sStr4 + "Map_Descriptor_Name",
                        "Data_Array_Name",
                        "Data_Array_Offset",
                        "Function",
                        "Node_Name",
                        "Data_Type",
                        "Address",
                        "Length",
					    ""};
                        printHeader(columns, sw, pad, sb);
                        // Analog output rows use the same slot-index offset and base-plus-slot
                        // address rule as analog inputs, with BaseAOIndex.
                        for (ix = 1; ix <= AOcount; ix++)
                        {
                            AnalogOutputConfig x = mcxdata.AnalogOutputInstance.AOConfigList[ix - 1];
                            if (!string.IsNullOrEmpty(x.VariableName) && !string.IsNullOrEmpty(x.TypeCode) && x.TypeCode != "NO")
                            {
                                sw.WriteLine(sStr4 + ("CMD_AO_" + DeviceIndex.ToString("00") + "_" + ix.ToString("00")).PadRight(pad) + sb + "DA_M_IO_W_AO_" + DeviceIndex.ToString("00").PadRight(pad) + sb + (ix - 1).ToString("00").PadRight(pad) + sb + "RDBC".PadRight(pad) + sb + NodeName.PadRight(pad) + sb + "Holding_Register".PadRight(pad) + sb + (Config.BaseAOIndex + ix).ToString("00").PadRight(pad) + sb + "01".PadRight(pad));

                            }
                        }

                        sw.WriteLine();
                        sw.WriteLine("// Digital Output");
                        sw.WriteLine(sStr6 + "Map_Descriptors");
                        columns = new String[]{
                        sStr6 + "Map_Descriptor_Name",
                        "Data_Array_Name",
                        "Data_Array_Offset",
                        "Function",
                        "Node_Name",
                        "Data_Type",
                        "Address",
                        "Length",
					    ""};
                        printHeader(columns, sw, pad, sb);
                        // As with the inputs, one descriptor covers all digital outputs with two
                        // registers from BaseDOIndex + 1.
                        sw.WriteLine(sStr6 + "CMD_DO_" + DeviceIndex.ToString("00") + "_00".PadRight(pad) + sb + "DA_M_IO_W_DO_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "00".PadRight(pad) + sb + "RDBC".PadRight(pad) + sb + NodeName.PadRight(pad) + sb + "Holding_Register".PadRight(pad) + sb + (Config.BaseDOIndex + 1).ToString("00").PadRight(pad) + sb + "02".PadRight(pad));

                        #endregion

                        #region STATUS_VARIABLES

                        sw.WriteLine();
                        // 16-bit status variables are read in groups of consecutive registers. A
                        // group closes when the next list entry is an enabled status variable at a
                        // non-adjacent address, when the next entry is 32-bit, or when the group
                        // reaches 30 members. The last qualifying variable closes the final group.
                        if (SACountPack > 0)
                        {
                            sw.WriteLine("// Status Variables");
                            sw.WriteLine(sStr7 + "Map_Descriptors");
                            columns = new String[]{
						    sStr7 + "Map_Descriptor_Name",
						    "Data_Array_Name",
						    "Data_Array_Offset",
						    "Function",
						    "Node_Name",
						    "Data_Type",
						    "Address",
						    "Length",
						    ""};
                            printHeader(columns, sw, pad, sb);
                            int totalSA = 0;
                            int currentOffset = 0;
                            int currentSetSize = 0;
                            // currentIndex is the number of members in the open group. The group's
                            // first member is at list position ix - currentIndex (0-based), and
                            // currentOffset is where the group starts in DA_M_IO_W_SA.
                            int currentIndex = 1;
                            int lastSAIx = LastStatusVarIx(mcxdata, false);
                            for (ix = 1; ix <= mcxdata.ParamList.Count; ix++)
                            {
                                Parameter p = mcxdata.ParamList[ix - 1];
                                if (p.Link >= 0)
                                    continue;
                                if (!p.StatusVarSelected)
                                    continue;
                                if (UsefulFunctions.IsValidForDependence(mcxdata, p.Dependence))
                                {
                                    if (mcxdata.ParamList[ix - 1].Enabled == true && isExportedParam(p))
                                    {
                                        if (!ConversionBasic.Is32bitIntVarType(p))
                                        {
                                            // The last enabled, exported 16-bit status variable
                                            // closes the current group, so the remaining run is
                                            // still written.
                                            if (ix == lastSAIx)
                                            {
                                                totalSA++;
                                                sw.WriteLine(sStr7 + ("CMD_SA_" + DeviceIndex.ToString("00") + "_" + totalSA.ToString("00")).PadRight(pad) + sb + "DA_M_IO_W_SA_" + DeviceIndex.ToString("00").PadRight(pad) + sb + currentOffset.ToString("00").PadRight(pad) + sb + "RDBC".PadRight(pad) + sb + NodeName.PadRight(pad) + sb + "Holding_Register".PadRight(pad) + sb + (mcxdata.ParamList[ix - currentIndex].ModbusIndex).ToString("00").PadRight(pad) + sb + (currentIndex + currentSetSize).ToString("00").PadRight(pad));
                                            }
                                            else
                                            {

                                                // ParamList[ix] is the entry after p, because ix is
                                                // 1-based. The test looks only at the list
                                                // neighbour, not at the next status variable.
                                                Parameter param_i = mcxdata.ParamList[ix];
                                                if ((param_i.StatusVarSelected && param_i.ModbusIndex != p.ModbusIndex + 1 && param_i.Enabled)
                                                    || ConversionBasic.Is32bitIntVarType(param_i) || currentIndex == Status_LonMarkSlots)
                                                {
                                                    totalSA++;
                                                    sw.WriteLine(sStr7 + ("CMD_SA_" + DeviceIndex.ToString("00") + "_" + totalSA.ToString("00")).PadRight(pad) + sb + "DA_M_IO_W_SA_" + DeviceIndex.ToString("00").PadRight(pad) + sb + currentOffset.ToString("00").PadRight(pad) + sb + "RDBC".PadRight(pad) + sb + NodeName.PadRight(pad) + sb + "Holding_Register".PadRight(pad) + sb + (mcxdata.ParamList[ix - currentIndex].ModbusIndex).ToString("00").PadRight(pad) + sb + (currentIndex + currentSetSize).ToString("00").PadRight(pad));
                                                    // In the 16-bit loop currentSetSize stays 0, so the
                                                    // group length equals currentIndex, and the next
                                                    // group starts right after this one.
                                                    currentOffset += currentIndex + currentSetSize;
                                                    currentIndex = 1;
                                                    currentSetSize = 0;

                                                }
                                                else
                                                {
                                                    currentIndex++;
                                                }

                                            }

                                        }
                                    }
                                }
                            }
                            sw.WriteLine();
                        }
                        // 32-bit status variables are grouped the same way. currentSetSize grows
                        // in step with currentIndex, and once more when a group closes, so the
                        // length is twice the member count. Example: a group of 3 gives length 3 +
                        // 3 = 6 words, and the next offset moves on by 6.
                        if (SACount32 > 0)
                        {
                            sw.WriteLine("// Status Variables");
                            sw.WriteLine(sStr7 + "Map_Descriptors");
                            columns = new String[]{
						    sStr7 + "Map_Descriptor_Name",
						    "Data_Array_Name",
						    "Data_Array_Offset",
						    "Function",
						    "Node_Name",
						    "Data_Type",
						    "Address",
						    "Length",
						    ""};
                            printHeader(columns, sw, pad, sb);
                            int totalSA = 0;
                            int currentOffset = 0;
                            int currentSetSize = 0;
                            int currentIndex = 1;
                            int lastSBIx = LastStatusVarIx(mcxdata, true);
                            for (ix = 1; ix <= mcxdata.ParamList.Count; ix++)
                            {
                                Parameter p = mcxdata.ParamList[ix - 1];
                                if (p.Link >= 0)
                                    continue;
                                if (p.StatusVarSelected == false)
                                    continue;
                                if (UsefulFunctions.IsValidForDependence(mcxdata, p.Dependence))
                                {
                                    if (p.Enabled == true && isExportedParam(p))
                                    {
                                        if (ConversionBasic.Is32bitIntVarType(p))
                                        {
                                            // A lone last variable has currentIndex 1 and
                                            // currentSetSize 0, and the increment below makes the
                                            // length 2, one word pair.
                                            if (ix == lastSBIx)
                                            {
                                                totalSA++;
                                                currentSetSize++;
                                                sw.WriteLine(sStr7 + ("CMD_SB_" + DeviceIndex.ToString("00") + "_" + totalSA.ToString("00")).PadRight(pad) + sb + "DA_M_IO_W_SB_" + DeviceIndex.ToString("00").PadRight(pad) + sb + currentOffset.ToString("00").PadRight(pad) + sb + "RDBC".PadRight(pad) + sb + NodeName.PadRight(pad) + sb + "Holding_Register".PadRight(pad) + sb + (mcxdata.ParamList[ix - currentIndex].ModbusIndex).ToString("00").PadRight(pad) + sb + (currentIndex + currentSetSize).ToString("00").PadRight(pad));

                                            }
                                            else
                                            {
                                                Parameter param_i = mcxdata.ParamList[ix];
                                                // Here the group also closes when the next entry is
                                                // not 32-bit, which is the reverse of the 16-bit
                                                // loop.
                                                if ((param_i.StatusVarSelected && param_i.ModbusIndex != p.ModbusIndex + 1 && param_i.Enabled)
                                                    || !ConversionBasic.Is32bitIntVarType(param_i) || currentIndex == Status_LonMarkSlots)
                                                {
                                                    totalSA++;
                                                    currentSetSize++;
                                                    sw.WriteLine(sStr7 + ("CMD_SB_" + DeviceIndex.ToString("00") + "_" + totalSA.ToString("00")).PadRight(pad) + sb + "DA_M_IO_W_SB_" + DeviceIndex.ToString("00").PadRight(pad) + sb + currentOffset.ToString("00").PadRight(pad) + sb + "RDBC".PadRight(pad) + sb + NodeName.PadRight(pad) + sb + "Holding_Register".PadRight(pad) + sb + (mcxdata.ParamList[ix - currentIndex].ModbusIndex).ToString("00").PadRight(pad) + sb + (currentIndex + currentSetSize).ToString("00").PadRight(pad));
                                                    currentOffset += currentIndex + currentSetSize;
                                                    currentIndex = 1;
                                                    currentSetSize = 0;
                                                }
                                                else
                                                {
                                                    currentIndex++;
                                                    currentSetSize++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            sw.WriteLine();
                        }
                        #endregion

                        #region EXPORT_LONWORKSENTRIES
                        // The server connection, node and node object rows are written once, with
                        // device 1. Every later device reuses the same LonWorks node.
                        if (DeviceIndex == 1)
                        {
                            sw.WriteLine("//--------------------------------------------------------------------------------");
                            sw.WriteLine("// Server Side Connections - LonWorks");
                            sw.WriteLine("//");
                            sw.WriteLine("Connections");
                            sw.WriteLine("Adapter  , Protocol  , SPID");
                            sw.WriteLine("Lonworks , Lonworks  , 90:00:95:47:1E:02:04:36");
                            sw.WriteLine();
                            sw.WriteLine("//--------------------------------------------------------------------------------");
                            sw.WriteLine("// Server Side Nodes - LonWorks");
                            sw.WriteLine("//");
                            sw.WriteLine("Nodes");
                            sw.WriteLine("Node_Name, Protocol");
                            sw.WriteLine(NodeCode + ", LonWorks");
                            sw.WriteLine();
                            sw.WriteLine("// Node Object Lonmark standard functional profile members");
                            sw.WriteLine("Map_Descriptors");
                            sw.WriteLine("Map_Descriptor_Name, Data_Array_Name, Data_Array_Offset, Lon_Function, Function, Node_Name, SNVT_Index, SNVT_Type, Nv_Selfdoc_text");
                            // Node object variables required by the LonMark node profile. Both are
                            // mapped onto the dummy array.
                            sw.WriteLine("nviStatus , dummy, 50, NVUI,    Server, " + NodeCode + ", -, SNVT_obj_status,  \"@0|01;-\"");
                            sw.WriteLine("nvoRequest, dummy, 00, NVUOIMX, WRBX,   " + NodeCode + ", -, SNVT_obj_request, \"@0|02;-\"");
                            sw.WriteLine();
                        }

                        sw.WriteLine("//--------------------------------------------------------------------------------");
                        sw.WriteLine("// Server Side Map Descriptors - LonWorks");
                        sw.WriteLine("//");
                        sw.WriteLine();
                        sw.WriteLine("// Parameters");
                        sw.WriteLine(sStr1 + "Map_Descriptors");
                        columns = new String[]{
						sStr1 + "Map_Descriptor_Name",
						"Data_Array_Name",
						"Data_Array_Offset",
						"Lon_Function",
						"Function",
						"Node_Name",
						"SNVT_Index",
						"SNVT_Type",
						"Node_Low_Scale",
						"Node_High_Scale",
						"Data_Array_Low_Scale",
						"Data_Array_High_Scale",
						"Nv_Selfdoc_text",
						""};

                        printHeader(columns, sw, pad, sb);
                        // ixIndx repeats the PACount filter, so a parameter's offset in
                        // DA_L_IN_W_PA and DA_L_OU_W_PA matches the offset used by the moves, even
                        // when earlier parameters are skipped.
                        int ixIndx = -1;
                        for (ix = 1; ix <= mcxdata.ParamList.Count; ix++)
                        {
                            Parameter p = mcxdata.ParamList[ix - 1];
                            if (p.Link >= 0)
                                continue;
                            if ((UsefulFunctions.IsValidForDependence(mcxdata, p.Dependence) == true) && (p.StatusVarSelected == false))
                            {
                                ixIndx++;
                                if ((p.Enabled == true) && !(isHiddenVar(p)) && isExportedParam(p) && (p.GatewaySelected == true))
                                {
                                    // Self-documentation text: blanks are collapsed, the text is
                                    // checked for ASCII, prefixed with "@block|entry;" and cut to
                                    // 38 characters. Example: block 1, entry 7 and "Setpoint" give
                                    // "@1|07;Setpoint".
                                    string s = p.Description;
                                    s = UsefulFunctions.TrimMultipleBlankCharacters(s);
                                    // The index in the fallback text is ix, the 1-based position
                                    // in the full parameter list.
                                    s = CheckValidASCIIString(s, p.Label, "Parameter", ix);
                                    // Each GetNewLonEntryFB call uses up one entry number, so the
                                    // nvo and nvi of one parameter get consecutive entries and may
                                    // fall into different blocks.
                                    s = "@" + lLonFB.GetFB().ToString() + "|" + lLonFB.GetNewLonEntryFB().ToString("00") + ";" + s.Trim();
                                    if (s.Length > 38) s = s.Substring(0, 38);

                                    // Scaling maps node values 0..100 to data values
                                    // 0..10^(2+Decimals). Example: with Decimals 1 the range is
                                    // 0..1000, so a register value of 235 appears as 23.5.
                                    sw.WriteLine(sStr1 + ("nvoParam_" + p.Label).PadRight(pad) + "_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "DA_L_IN_W_PA_" + DeviceIndex.ToString("00").PadRight(pad) +
                                        sb + ixIndx.ToString("00").PadRight(pad) + sb + "NVUOIMX".PadRight(pad) + sb + "WRBX".PadRight(pad) + sb + NodeCode.PadRight(pad) + sb + "-".PadRight(pad) + sb + "SNVT_count_f".PadRight(pad)
                                        + sb + "0".PadRight(pad) + sb + "100".PadRight(pad) + sb + "0".PadRight(pad) + sb + ((Int32)Math.Pow(10, (2 + p.Decimals))).ToString("00").PadRight(pad)
                                        + sb + ("\"" + s + "\"").PadLeft(pad));

                                    s = p.Description;
                                    s = UsefulFunctions.TrimMultipleBlankCharacters(s);
                                    s = CheckValidASCIIString(s, p.Label, "Parameter", ix);
                                    s = "@" + lLonFB.GetFB().ToString() + "|" + lLonFB.GetNewLonEntryFB().ToString("00") + ";" + s.Trim();
                                    if (s.Length > 38) s = s.Substring(0, 38);

                                    sw.WriteLine(sStr1 + ("nviParam_" + p.Label).PadRight(pad) + "_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "DA_L_OU_W_PA_" + DeviceIndex.ToString("00").PadRight(pad) +
                                        sb + ixIndx.ToString("00").PadRight(pad) + sb + "NVUI".PadRight(pad) + sb + "Server".PadRight(pad) + sb + NodeCode.PadRight(pad) + sb + "-".PadRight(pad) + sb + "SNVT_count_f".PadRight(pad)
                                        + sb + "0".PadRight(pad) + sb + "100".PadRight(pad) + sb + "0".PadRight(pad) + sb + ((Int32)Math.Pow(10, (2 + p.Decimals))).ToString("00").PadRight(pad)
                                        + sb + ("\"" + s + "\"").PadLeft(pad));
                                }
                            }
                        }

                        sw.WriteLine();
                        sw.WriteLine("// Alarm Active");
                        sw.WriteLine(sStr2 + "Map_Descriptors");
                        columns = new String[]{
						sStr2 + "Map_Descriptor_Name",
						"Data_Array_Name",
						"Data_Array_Offset",
						"Lon_Function",
						"Function",
						"Node_Name",
						"SNVT_Index",
						"SNVT_Type",
						"SNVT_Option",
						"Nv_Selfdoc_text",
						""};
                        printHeader(columns, sw, pad, sb);
                        int ixA = -1;

                        // ixA counts every dependence-valid alarm, so disabled alarms still keep
                        // their position and only enabled ones produce a variable.
                        if (Config.ExportAlarmsAsPackedArray)
                        {
                            for (ix = 0; ix < mcxdata.AlarmList.Count; ix++)
                            {
                                Alarm p = mcxdata.AlarmList[ix];
                                if ((UsefulFunctions.IsValidForDependence(mcxdata, p.Dependence)))
                                {
                                    ixA++;
                                    Int32 bit = 0;
                                    if (Config.ExportAlarmsAsCoil)
                                    {
                                        // Coil mode places the bit by register and position.
                                        // Example: an alarm at AcStartPMBAddr + 1 with ixA 18 gets
                                        // bit 16 + 2 = 18.
                                        bit = (p.ModbusIndex - AcStartPMBAddr) * 16 + ixA % 16;
                                    }
                                    else
                                    {
                                        // Register mode swaps the two bytes of each 16-bit word.
                                        // Example: ixA 0 gives bit 8, ixA 9 gives bit 1, and ixA
                                        // 16 gives bit 24.
                                        if ((ixA % 16) < 8)
                                            bit = 8 + ixA;
                                        else
                                            bit = ixA - 8;
                                    }


                                    if (p.AlarmEnabled == "1")
                                    {
                                        string s = p.Description;
                                        // "**" is removed from alarm descriptions before the usual
                                        // blank collapsing and ASCII check.
                                        s = s.Replace("**", "");
                                        s = UsefulFunctions.TrimMultipleBlankCharacters(s);
                                        // The alarm list index here is 0-based, so ix + 1 gives
                                        // the 1-based number used in the fallback text.
                                        s = CheckValidASCIIString(s, p.Label, "Alarm", ix + 1);
                                        s = "@" + lLonFB.GetFB().ToString() + "|" + lLonFB.GetNewLonEntryFB().ToString("00") + ";" + s.Trim();
                                        if (s.Length > 38) s = s.Substring(0, 38);

                                        // The alarm offset here is a bit position within
                                        // DA_L_IO_W_AA. In unpacked mode the register index ixA is
                                        // used instead.
                                        sw.WriteLine(sStr2 + ("nvoalrm_" + (1 + ixA).ToString("00")).PadRight(pad) + "_" + DeviceIndex.ToString("00").PadRight(pad) + sb +
                                            "DA_L_IO_W_AA_" + DeviceIndex.ToString("00").PadRight(pad) + sb + bit.ToString("00").PadRight(pad) + sb + "NVUOIMX".PadRight(pad) + sb + "WRBX".PadRight(pad) + sb + NodeCode.PadRight(pad) + sb + "-".PadRight(pad)
                                            + sb + "SNVT_switch".PadRight(pad) + sb + "State".PadRight(pad) + sb + ("\"" + s + "\"").PadLeft(pad));
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (ix = 0; ix < mcxdata.AlarmList.Count; ix++)
                            {

                                Alarm p = mcxdata.AlarmList[ix];

                                if ((UsefulFunctions.IsValidForDependence(mcxdata, p.Dependence)))
                                {
                                    // In unpacked mode ixA is also the register offset in
                                    // DA_L_IO_W_AA, matching the Move_Only copy of the whole alarm
                                    // array.
                                    ixA++;
                                    if (p.AlarmEnabled == "1")
                                    {

                                        string s = p.Description;
                                        s = s.Replace("**", "");
                                        s = UsefulFunctions.TrimMultipleBlankCharacters(s);
                                        s = CheckValidASCIIString(s, p.Label, "Alarm", ix + 1);
                                        s = "@" + lLonFB.GetFB().ToString() + "|" + lLonFB.GetNewLonEntryFB().ToString("00") + ";" + s.Trim();
                                        if (s.Length > 38) s = s.Substring(0, 38);

                                        sw.WriteLine(sStr2 + ("nvoalrm_" + (1 + ixA).ToString("00")).PadRight(pad) + "_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "DA_L_IO_W_AA_" + DeviceIndex.ToString("00").PadRight(pad) +
                                            sb + ixA.ToString("00").PadRight(pad) + sb + "NVUOIMX".PadRight(pad) + sb + "WRBX".PadRight(pad) + sb + NodeCode.PadRight(pad) + sb + "-".PadRight(pad) + sb + "SNVT_switch".PadRight(pad)
                                            + sb + "State".PadRight(pad) + sb + ("\"" + s + "\"").PadLeft(pad));
                                    }
                                }
                            }
                        }

                        sw.WriteLine();
                        sw.WriteLine("// Analog Input");
                        sw.WriteLine(sStr3 + "Map_Descriptors");
                        columns = new String[]{
						sStr3 + "Map_Descriptor_Name",
						"Data_Array_Name",
						"Data_Array_Offset",
						"Lon_Function",
						"Function",
						"Node_Name",
						"SNVT_Index",
						"SNVT_Type",
						"Node_Low_Scale",
						"Node_High_Scale",
						"Data_Array_Low_Scale",
						"Data_Array_High_Scale",
						"Nv_Selfdoc_text",
						""};

                        printHeader(columns, sw, pad, sb);
                        // Offsets are the 0-based slot index, and names use the slot number: slot
                        // 0 becomes nvoAI_01.
                        for (ix = 0; ix < AIcount; ix++)
                        {
                            AnalogInputConfig x = mcxdata.AnalogInputInstance.AIConfigList[ix];
                            if (!string.IsNullOrEmpty(x.VariableName) && !string.IsNullOrEmpty(x.TypeCode) && x.TypeCode != "NO")
                            {
                                // This call must come right before the row, because the row reads
                                // lonVarType and valA to valD. Float formatting with "00" gives
                                // 100 as "100", 0 as "00" and 1000 as "1000".
                                setAIRangeValues(x);
                                string s = Utils1.GetIODescr(mcxdata.AnalogInputInstance.AIFunctionList, x.VariableName);
                                s = UsefulFunctions.TrimMultipleBlankCharacters(s);
                                s = CheckValidASCIIString(s, "AI", "Analog Input", ix + 1);
                                s = "@" + lLonFB.GetFB().ToString() + "|" + lLonFB.GetNewLonEntryFB().ToString("00") + ";" + s.Trim();
                                if (s.Length > 38) s = s.Substring(0, 38);

                                sw.WriteLine(sStr3 + ("nvoAI_" + (1 + ix).ToString("00")).PadRight(pad) + "_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "DA_L_IO_W_AI_" + DeviceIndex.ToString("00").PadRight(pad) +
                                    sb + ix.ToString("00").PadRight(pad) + sb + "NVUOIMX".PadRight(pad) + sb + "WRBX".PadRight(pad) + sb + NodeCode.PadRight(pad) + sb + "-".PadRight(pad) + sb + lonVarType.PadRight(pad)
                                    + sb + valA.ToString("00").PadRight(pad) + sb + valB.ToString("00").PadRight(pad) + sb + valC.ToString("00").PadRight(pad) + sb + valD.ToString("00").PadRight(pad)
                                    + sb + ("\"" + s + "\"").PadLeft(pad));
                            }
                        }

                        sw.WriteLine();
                        sw.WriteLine("// Analog Output");
                        sw.WriteLine(sStr4 + "Map_Descriptors");
                        columns = new String[]{
						sStr4 + "Map_Descriptor_Name",
						"Data_Array_Name",
						"Data_Array_Offset",
						"Lon_Function",
						"Function",
						"Node_Name",
						"SNVT_Index",
						"SNVT_Type",
						"Node_Low_Scale",
						"Node_High_Scale",
						"Data_Array_Low_Scale",
						"Data_Array_High_Scale",
						"Nv_Selfdoc_text",
						""};
                        printHeader(columns, sw, pad, sb);
                        for (ix = 0; ix < AOcount; ix++)
                        {
                            AnalogOutputConfig x = mcxdata.AnalogOutputInstance.AOConfigList[ix];
                            // The outputs filtered here match the count in getNumOfFB, except that
                            // AO_Not_Used is also skipped.
                            if (!string.IsNullOrEmpty(x.VariableName) && x.VariableName != "AO_Not_Used" && !string.IsNullOrEmpty(x.TypeCode) && x.TypeCode != "NO")
                            {
                                // Analog outputs use fixed scaling, 0..100 to 0..1000 as
                                // SNVT_count_f. These values overwrite the shared fields, and the
                                // next analog input row sets them again.
                                valA = 0;
                                valB = 100.00F;
                                valC = 0;
                                valD = 1000;
                                lonVarType = "SNVT_count_f";

                                string s = Utils1.GetIODescr(mcxdata.AnalogOutputInstance.AOFunctionList, x.VariableName);
                                s = UsefulFunctions.TrimMultipleBlankCharacters(s);
                                s = CheckValidASCIIString(s, "AO", "Analog Output", ix + 1);
                                s = "@" + lLonFB.GetFB().ToString() + "|" + lLonFB.GetNewLonEntryFB().ToString("00") + ";" + s.Trim();
                                if (s.Length > 38) s = s.Substring(0, 38);

                                sw.WriteLine(sStr4 + ("nvoAO_" + (1 + ix).ToString("00")).PadRight(pad) + "_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "DA_L_IO_W_AO_" +
                                    DeviceIndex.ToString("00").PadRight(pad) + sb + ix.ToString("00").PadRight(pad) + sb + "NVUOIMX".PadRight(pad) + sb + "WRBX".PadRight(pad) + sb +
                                    NodeCode.PadRight(pad) + sb + "-".PadRight(pad) + sb + lonVarType.PadRight(pad) + sb + valA.ToString("00").PadRight(pad) + sb + valB.ToString("00").PadRight(pad) +
                                    sb + valC.ToString("00").PadRight(pad) + sb + valD.ToString("00").PadRight(pad) + sb + ("\"" + s + "\"").PadLeft(pad));
                            }
                        }

                        sw.WriteLine();
                        sw.WriteLine("// Digital Input");
                        sw.WriteLine(sStr5 + "Map_Descriptors");
                        columns = new String[]{
						sStr5 + "Map_Descriptor_Name",
						"Data_Array_Name",
						"Data_Array_Offset",
						"Lon_Function",
						"Function",
						"Node_Name",
						"SNVT_Index",
						"SNVT_Type",
						"SNVT_Option",
						"Nv_Selfdoc_text",
						""};
                        printHeader(columns, sw, pad, sb);
                        for (ix = 1; ix <= DIcount; ix++)
                        {
                            // ss is the current device index and only sets the suffix of the array
                            // name.
                            int ss = DeviceIndex;
                            DigitalIOConfig x = (DigitalIOConfig)mcxdata.DigitalInputInstance.DIConfigList[ix - 1];
                            if (x.VariableName != "" && x.VariableName != "DI_Not_Used" && x.VariableName != "Not_Used_DI")
                            {
                                string s = Utils1.GetIODescr((DIOAList)mcxdata.DigitalInputInstance.DIFunctionList, x.VariableName);
                                s = UsefulFunctions.TrimMultipleBlankCharacters(s);
                                s = CheckValidASCIIString(s, "DI", "Digital Input", ix);
                                s = "@" + lLonFB.GetFB().ToString() + "|" + lLonFB.GetNewLonEntryFB().ToString("00") + ";" + s.Trim();
                                if (s.Length > 38) s = s.Substring(0, 38);

                                Int32 bit;

                                // The same byte swap as register-mode alarms. Example: DI 1 gives
                                // bit 8, DI 9 gives bit 0, and DI 17 gives bit 24.
                                if (((ix - 1) % 16) < 8)
                                    bit = 8 + ix - 1;
                                else
                                    bit = ix - 1 - 8;

                                sw.WriteLine((sStr5 + "nvoDIN" + ix.ToString("00") + "_" + DeviceIndex.ToString("00")).PadRight(pad) + sb + ("DA_L_IO_W_DI_" + ss.ToString("00")).PadRight(pad) + sb + bit.ToString("00").PadRight(pad) + sb + "NVUOIMX".PadRight(pad) + sb + "WRBX".PadRight(pad) + sb +
                                    NodeCode.PadRight(pad) + sb + "-".PadRight(pad) + sb + "SNVT_switch".PadRight(pad) + sb + "State".PadRight(pad) + sb + ("\"" + s + "\"").PadLeft(pad));
                            }
                        }

                        sw.WriteLine();
                        sw.WriteLine("// Digital Output");
                        sw.WriteLine(sStr6 + "Map_Descriptors");
                        columns = new String[]{
						sStr6 + "Map_Descriptor_Name",
						"Data_Array_Name",
						"Data_Array_Offset",
						"Lon_Function",
						"Function",
						"Node_Name",
						"SNVT_Index",
						"SNVT_Type",
						"SNVT_Option",
						"Nv_Selfdoc_text",
						""};
                        printHeader(columns, sw, pad, sb);
                        for (ix = 1; ix <= DOcount; ix++)
                        {
                            int ss = DeviceIndex;
                            DigitalIOConfig x = (DigitalIOConfig)mcxdata.DigitalOutputInstance.DOConfigList[ix - 1];
                            if (x.VariableName != "" && x.VariableName != "DO_Not_Used" && x.VariableName != "Not_Used_DO")
                            {
                                string s = Utils1.GetIODescr((DIOAList)mcxdata.DigitalOutputInstance.DOFunctionList, x.VariableName);
                                s = UsefulFunctions.TrimMultipleBlankCharacters(s);
                                s = CheckValidASCIIString(s, "DO", "Digital Output", ix);
                                s = "@" + lLonFB.GetFB().ToString() + "|" + lLonFB.GetNewLonEntryFB().ToString("00") + ";" + s.Trim();
                                if (s.Length > 38) s = s.Substring(0, 38);

                                Int32 bit;

                                // Digital outputs use the same byte-swapped bit positions as the
                                // inputs.
                                if (((ix - 1) % 16) < 8)
                                    bit = 8 + ix - 1;
                                else
                                    bit = ix - 1 - 8;

                                sw.WriteLine((sStr6 + "nvoDOUT" + ix.ToString("00") + "_" + DeviceIndex.ToString("00")).PadRight(pad) + sb + ("DA_L_IO_W_DO_" + ss.ToString("00")).PadRight(pad) + sb + bit.ToString("00").PadRight(pad) + sb + "NVUOIMX".PadRight(pad) + sb + "WRBX".PadRight(pad) + sb +
                                   NodeCode.PadRight(pad) + sb + "-".PadRight(pad) + sb + "SNVT_switch".PadRight(pad) + sb + "State".PadRight(pad) + sb + ("\"" + s + "\"").PadLeft(pad));
                            }
                        }

                        sw.WriteLine();
                        sw.WriteLine("// Status Variables");
                        sw.WriteLine(sStr7 + "Map_Descriptors");
                        columns = new String[]{
						sStr7 + "Map_Descriptor_Name",
						"Data_Array_Name",
						"Data_Array_Offset",
						"Lon_Function",
						"Function",
						"Node_Name",
						"SNVT_Index",
						"SNVT_Type",
						"SNVT_Option",
						"Node_Low_Scale",
						"Node_High_Scale",
						"Data_Array_Low_Scale",
						"Data_Array_High_Scale",
						"Nv_Selfdoc_text",
						""};

                        printHeader(columns, sw, pad, sb);
                        // cnt numbers the written status variables across both widths. cntOffsetSA
                        // and cntOffsetSB are 1-based positions inside the SA and SB arrays, so
                        // rows use them minus 1.
                        int cnt = 1;
                        int cntOffsetSA = 1;
                        int cntOffsetSB = 1;
                        for (ix = 1; ix <= mcxdata.ParamList.Count; ix++)
                        {
                            Parameter p = mcxdata.ParamList[ix - 1];
                            if (p.Link >= 0)
                                continue;
                            if ((UsefulFunctions.IsValidForDependence(mcxdata, p.Dependence) == true) && (p.StatusVarSelected == true))
                            {
                                if ((mcxdata.ParamList[ix - 1].Enabled == true) && isExportedParam(p) && (mcxdata.ParamList[ix - 1].GatewaySelected == true))
                                {
                                    string VarType = "SNVT_count_f";
                                    string Option = "-";

                                    // A "switch" variable is published as SNVT_switch with the
                                    // State option. All others are SNVT_count_f. These two fields
                                    // are written without padding.
                                    if (p.VarType == "switch")
                                    {
                                        VarType = "SNVT_switch";
                                        Option = "State";
                                    }

                                    if (ConversionBasic.Is32bitIntVarType(p))
                                    {
                                        string s = p.Description;
                                        s = UsefulFunctions.TrimMultipleBlankCharacters(s);
                                        s = CheckValidASCIIString(s, p.Label, "Status Variable", ix);
                                        s = "@" + lLonFB.GetFB().ToString() + "|" + lLonFB.GetNewLonEntryFB().ToString("00") + ";" + s.Trim();
                                        if (s.Length > 38) s = s.Substring(0, 38);

                                        sw.WriteLine(sStr7 + ("nvoStatus_" + (cnt).ToString("00")).PadRight(pad) + "_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "DA_L_IN_W_SB_" + DeviceIndex.ToString("00").PadRight(pad) +
                                            sb + (cntOffsetSB - 1).ToString("00").PadRight(pad) + sb + "NVUOIMX".PadRight(pad) + sb + "WRBX".PadRight(pad) + sb + NodeCode.PadRight(pad) + sb + "-".PadRight(pad) + sb + VarType + sb + Option + sb + "0".PadRight(pad)
                                            + sb + "100".PadRight(pad) + sb + "0".PadRight(pad) + sb + ((Int32)Math.Pow(10, (2 + p.Decimals))).ToString("00").PadRight(pad)
                                            + sb + ("\"" + s + "\"").PadLeft(pad));

                                        s = p.Description;
                                        s = UsefulFunctions.TrimMultipleBlankCharacters(s);
                                        s = CheckValidASCIIString(s, p.Label, "Status Variable", ix);
                                        s = "@" + lLonFB.GetFB().ToString() + "|" + lLonFB.GetNewLonEntryFB().ToString("00") + ";" + s.Trim();
                                        if (s.Length > 38) s = s.Substring(0, 38);

                                        sw.WriteLine(sStr7 + ("nviStatus_" + (cnt).ToString("00")).PadRight(pad) + "_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "DA_L_OU_W_SB_" + DeviceIndex.ToString("00").PadRight(pad) +
                                            sb + (cntOffsetSB - 1).ToString("00").PadRight(pad) + sb + "NVUI".PadRight(pad) + sb + "Server".PadRight(pad) + sb + NodeCode.PadRight(pad) + sb + "-".PadRight(pad) + sb + VarType + sb + Option + sb + "0".PadRight(pad)
                                            + sb + "100".PadRight(pad) + sb + "0".PadRight(pad) + sb + ((Int32)Math.Pow(10, (2 + p.Decimals))).ToString("00").PadRight(pad)
                                            + sb + ("\"" + s + "\"").PadLeft(pad));

                                        cntOffsetSB++;
                                    }
                                    else
                                    {
                                        string s = p.Description;
                                        s = UsefulFunctions.TrimMultipleBlankCharacters(s);
                                        s = CheckValidASCIIString(s, p.Label, "Status Variable", ix);
                                        s = "@" + lLonFB.GetFB().ToString() + "|" + lLonFB.GetNewLonEntryFB().ToString("00") + ";" + s.Trim();
                                        if (s.Length > 38) s = s.Substring(0, 38);

                                        sw.WriteLine(sStr7 + ("nvoStatus_" + (cnt).ToString("00")).PadRight(pad) + "_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "DA_L_IN_W_SA_" + DeviceIndex.ToString("00").PadRight(pad) +
                                            sb + (cntOffsetSA - 1).ToString("00").PadRight(pad) + sb + "NVUOIMX".PadRight(pad) + sb + "WRBX".PadRight(pad) + sb + NodeCode.PadRight(pad) + sb + "-".PadRight(pad) + sb + VarType + sb + Option + sb + "0".PadRight(pad)
                                            + sb + "100".PadRight(pad) + sb + "0".PadRight(pad) + sb + ((Int32)Math.Pow(10, (2 + p.Decimals))).ToString("00").PadRight(pad)
                                            + sb + ("\"" + s + "\"").PadLeft(pad));

                                        s = p.Description;
                                        s = UsefulFunctions.TrimMultipleBlankCharacters(s);
                                        s = CheckValidASCIIString(s, p.Label, "Status Variable", ix);
                                        s = "@" + lLonFB.GetFB().ToString() + "|" + lLonFB.GetNewLonEntryFB().ToString("00") + ";" + s.Trim();
                                        if (s.Length > 38) s = s.Substring(0, 38);

                                        sw.WriteLine(sStr7 + ("nviStatus_" + (cnt).ToString("00")).PadRight(pad) + "_" + DeviceIndex.ToString("00").PadRight(pad) + sb + "DA_L_OU_W_SA_" + DeviceIndex.ToString("00").PadRight(pad) +
                                            sb + (cntOffsetSA - 1).ToString("00").PadRight(pad) + sb + "NVUI".PadRight(pad) + sb + "Server".PadRight(pad) + sb + NodeCode.PadRight(pad) + sb + "-".PadRight(pad) + sb + VarType + sb + Option + sb + "0".PadRight(pad)
                                            + sb + "100".PadRight(pad) + sb + "0".PadRight(pad) + sb + ((Int32)Math.Pow(10, (2 + p.Decimals))).ToString("00").PadRight(pad)
                                            + sb + ("\"" + s + "\"").PadLeft(pad));

                                        cntOffsetSA++;
                                    }
                                    cnt++;
                                }
                                else if ((p.Enabled == true) && isExportedParam(p))
                                {
                                    if (ConversionBasic.Is32bitIntVarType(p))
                                        cntOffsetSB++;
                                    else
                                        cntOffsetSA++;
                                }
                            }
                        }
                        // After each device the counter moves to a new function block, so the next
                        // device's variables start at entry 1 of a fresh block.
                        lLonFB.SetNewFB();
                        #endregion
                    }
                    // The explicit Close comes before the using block disposes the writer.
                    // Disposing an already closed writer has no further effect.
                    sw.Close();
                }
            }
            catch (Exception)
            {
                // The exception is dropped, and callers only see FAIL.
                return FAIL;
            }
            return OK;
        }

        /// <summary>
        /// Numbers the self-documentation entries. Both counters start at 1, and the object lives
        /// for the whole life of the template instance.
        /// </summary>
        private class FunctionBlock
        {
            /// <summary>
            /// A block is full when the entry counter reaches this value, so each block uses
            /// entries 1 to 199.
            /// </summary>
            private int iDefault_FB_Entry = 200;
            private int iFunctionBlock = 1;
            private int ilonWorksEntryFB = 1;

            public int GetDefaultFB_Entry()
            {
                return iDefault_FB_Entry;
            }
            public int GetFB()
            {
                return iFunctionBlock;
            }

            /// <summary>
            /// Reads the current entry number without advancing it.
            /// </summary>
            public int GetLonEntryFB()
            {
                return ilonWorksEntryFB;
            }

            /// <summary>
            /// Returns the current entry, then advances. Example: returning 199 moves the counter
            /// to 200, which starts the next block at entry 1.
            /// </summary>
            public int GetNewLonEntryFB()
            {
                int iR = ilonWorksEntryFB;
                ilonWorksEntryFB++;
                if (ilonWorksEntryFB >= iDefault_FB_Entry)
                {
                    iFunctionBlock++;
                    ilonWorksEntryFB = 1;
                }
                return iR;
            }
            /// <summary>
            /// Starts a new block even if the current one still has free entries.
            /// </summary>
            public void SetNewFB()
            {
                iFunctionBlock++;
                ilonWorksEntryFB = 1;
            }
        }

        /// <summary>
        /// Shared by all exports made with this instance.
        /// </summary>
        FunctionBlock lLonFB = new FunctionBlock();
        /// <summary>
        /// Maximum number of parameter registers in one Modbus read block.
        /// </summary>
        int numParmToRead = 32;
        /// <summary>
        /// Return codes of SaveToLonWorks and printHeader.
        /// </summary>
        private int OK = 1;
        private int FAIL = -1;

        /// <summary>
        /// Supplies the hide list, the export list, the alarm packing flags and the base I/O
        /// register indexes. Changing or replacing it affects the next export.
        /// </summary>
        public NetBiterTemplate.NetBiterTemplateConfig Config = new NetBiterTemplate.NetBiterTemplateConfig();
        public Boolean TranslatePaScale = false;
        public Boolean found = false;
    }
}
