/*
 * Builds a NetBiter controller template XML from the shape data in `mcxs.mcxData`. At the same
 * time it writes one or two C source files whose array initialisers list Modbus addresses.
 * SaveToXml writes, in a fixed order, the four I/O groups, the parameters, the alarms and the
 * status variables. While doing so it tracks the register span of each group in a TCacheEntry,
 * then turns those entries into the Cache section and adds event groups that point back at the
 * alarm points. The thread culture is switched to en-US for the whole run and restored at the end.
 * TranslateParamValToText reads the saved culture, so it only works during a SaveToXml call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using MCXShape;
using System.Threading;
using System.Globalization;
using System.Web;

namespace MCXShape
{
    /// <summary>
    /// Holds the export settings between calls. Each SaveToXml call rebuilds the whole template and
    /// both address files from scratch.
    /// </summary>
    public class NetBiterTemplate
    {
        /// <summary>
        /// Records the Modbus register span that one group reads. The entry's position in
        /// SaveToXml's list becomes the cache id written on the points and in the Cache section.
        /// </summary>
        private class TCacheEntry
        {
            /// <summary>
            /// A value of 0 means no register has been added yet. AddRegister and Len both rely on
            /// this.
            /// </summary>
            public int FirstRegister = 0;
            public int LastRegister = 0;
            public int numberOfEntries = 0;
            public string GroupDescription;
            /// <summary>
            /// Written as the timeout attribute of the Cache element. Parameter entries replace the
            /// default of 2 with Config.iParamTimeout.
            /// </summary>
            private int cache_timeout = 2;

            public void increaseCounter(int delta)
            {
                numberOfEntries += delta;
            }

            /// <summary>
            /// Widens the span to include iRegister. A register of 0 cannot become FirstRegister,
            /// because 0 marks the empty state. Example: adding 9733 and then 9740 gives First 9733
            /// and Last 9740; adding 9735 afterwards changes neither.
            /// </summary>
            public void AddRegister(int iRegister)
            {
                if (iRegister < FirstRegister || FirstRegister == 0)
                    FirstRegister = iRegister;
                if (iRegister > LastRegister)
                    LastRegister = iRegister;
            }

            public void setCacheTimeout(int timeout)
            {
                cache_timeout = timeout;
            }

            public int getCacheTimeout()
            {
                return cache_timeout;
            }

            /// <summary>
            /// Returns the inclusive width of the span, or 0 when nothing was added. Example: First
            /// 8193 and Last 8200 give 8200 - 8193 + 1 = 8. The Cache section skips entries of
            /// length 0, and the plain alarm export starts a new group once this reaches 50.
            /// </summary>
            public int Len()
            {
                if (FirstRegister == 0)
                    return 0;
                else
                    return LastRegister - FirstRegister + 1;
            }
        }
        /// <summary>
        /// Export options read by SaveToXml. These are the DI/DO/AI/AO base indices,
        /// BaseAlarmIndex, the three alarm export flags, DecimalsOnAO, iParamTimeout and HideVars.
        /// </summary>
        public class NetBiterTemplateConfig
        {
            public int BaseParamIndex = 8192;
            public int BaseAlarmIndex = 12288;
            public int IOValueBaseIndex = 61440;
            public int VIOBaseIndex = 62720;
            public int BaseDIIndex = 9728;
            public int BaseDOIndex = 9730;
            public int BaseAIIndex = 9732;
            public int BaseAOIndex = 9748;
            /// <summary>
            /// Checked first, so when both this and ExportAlarmsAsPackedArray are set, the coil
            /// export wins.
            /// </summary>
            public bool ExportAlarmsAsCoil = false;
            public bool ExportAlarmsAsPackedArray = false;
            /// <summary>
            /// In packed mode, chooses plain bit order (alarm n uses bit n-1) instead of the
            /// byte-swapped order used for DI/DO masks.
            /// </summary>
            public bool ExportAlarmsAsPackedArrayRBit = false;
            /// <summary>
            /// Number of decimals for every AO point. At 0 no Calculate element is written for AO,
            /// and at 2 each AO point gets scaling 100 and decimals 2.
            /// </summary>
            public int DecimalsOnAO = 0;
            /// <summary>
            /// Copied into each parameter cache entry as its timeout.
            /// </summary>
            public int iParamTimeout = 10;
            /// <summary>
            /// Parameters matched by any entry here are left out of the Parameters groups; see
            /// isHiddenVar.
            /// </summary>
            public List<THideVar> HideVars = new List<THideVar>();
            public List<TExportedVar> LonWorksExport = new List<TExportedVar>();
        }
        /// <summary>
        /// A hide rule. If address parses as an integer, it starts a range of count registers;
        /// otherwise it is compared with a parameter's VariableName.
        /// </summary>
        public class THideVar
        {
            public string address { get; set; }
            public int count;
        }
        public class TExportedVar
        {
            public String VariableName;
        }

        public NetBiterTemplateConfig Config = new NetBiterTemplateConfig();

        /// <summary>
        /// When true, parameters whose Unit is "Pa" get scaling 0.1 and 0 decimals instead of the
        /// 10^Decimals scaling.
        /// </summary>
        public bool TranslatePaScale = false;
        /// <summary>
        /// Copied to the XML writer's PackSize before any output is written.
        /// </summary>
        public bool Pack = false;

        /// <summary>
        /// The thread culture that was active before SaveToXml switched to en-US. It is restored in
        /// the finally block and read by TranslateParamValToText.
        /// </summary>
        CultureInfo OrigCultureInfo;

        /// <summary>
        /// Escapes a display text for the template. Percent and degree signs become percent-encoded
        /// sequences, and the result is then HTML-encoded. Example: "50% °C" becomes "50%25
        /// %C2%B0C".
        /// </summary>
        public string Translate2NetBiter(string txt)
        {
            string outStr = txt;

            // The % escape must come first. If it ran after the ° replacement, the % in "%C2%B0"
            // would be turned into "%25C2%25B0".
            outStr = outStr.Replace("%", "%25");
            outStr = outStr.Replace("°", "%C2%B0");

            // HtmlEncode escapes characters such as &, <, > and quotes, so names cannot break the
            // XML attributes or elements they are placed in. It leaves the % sequences from above
            // unchanged.
            outStr = HttpUtility.HtmlEncode(outStr);

            return outStr;
        }

        /// <summary>
        /// Writes the same text to whichever of the two gateway writers is non-null, so passing
        /// null targets just one file. It adds no separators; callers put the leading commas in the
        /// text.
        /// </summary>
        public void saveGWData(StreamWriter txt_Gateway_sub_folder, StreamWriter txt_Gateway, String txt_string)
        {

            if (txt_Gateway != null)
                txt_Gateway.Write(txt_string);
            if (txt_Gateway_sub_folder != null)
                txt_Gateway_sub_folder.Write(txt_string);

        }

        /// <summary>
        /// Writes the template XML and the address files. Returns 1 on success. Returns -1 when the
        /// main address file is null or when any exception is thrown; the exception is swallowed.
        /// The finally block restores the thread culture and disposes both writers on every path.
        /// </summary>
        public int SaveToXml(ShapeInterface_v2 mcxs, string bin_path, string xml, String fileName)
        {

            MCXShapeData scd = mcxs.mcxData;
            List<TCacheEntry> CacheEntries = new List<TCacheEntry>();
            TCacheEntry CacheEntry;
            int groupId = 1;
            int UID = 1000;
            String a_d;

            // An empty fileName falls back to the XML path. It is only used for the template's
            // name attribute.
            if (fileName == "")
                fileName = xml;

            // The culture is saved before the switch so that the finally block and
            // TranslateParamValToText can get it back.
            OrigCultureInfo = Thread.CurrentThread.CurrentCulture;
            // Forcing en-US makes numbers such as the 0.1 Pa scaling format with a '.' separator,
            // whatever the user's culture is.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            String path_xml = xml;
            String path = "AGF_GWAddress.c";
            string path_txt_CanRs485 = "";


            // With a bin_path, the XML goes to bin_path\NetBiter\, the main address file to
            // bin_path\, and the CAN/RS485 copy to bin_path\CAN_RS485\ when GatewayData enables
            // it. With an empty bin_path, the XML and AGF_GWAddress.c use relative paths and no
            // CAN/RS485 file is written.
            if (bin_path != String.Empty)
            {
                path_xml = bin_path + "\\NetBiter\\" + path_xml;

                if ( scd.GatewayData.EnableCanRs485FileSaving )
                    path_txt_CanRs485 = bin_path + "\\CAN_RS485\\AGF_ADDRESS.c";

            }
            if (bin_path != String.Empty)
            {
                path = bin_path + "\\" + path;
            }

            // Declared outside the try so the finally block can dispose them even when creation or
            // writing throws part way through.
            StreamWriter txt_Gateway_sub_folder = null;
            StreamWriter txt_Gateway = null;
            try
            {
                // The indented XML writer is disposed by the using block. The two address files
                // are opened inside it, so a failure to create either one ends in the catch and
                // returns -1.
                using (var sw = new Utils1.StreamWriterIndented(path_xml))
                {
                    if (path_txt_CanRs485 != "")
                        txt_Gateway_sub_folder = File.CreateText(path_txt_CanRs485);
                    txt_Gateway = File.CreateText(path);

                    if (txt_Gateway == null)
                    {
                        return -1;
                    }

                    sw.PackSize = Pack;

                    // The first comment line goes to both files, the second only to the CAN/RS485
                    // copy.
                    saveGWData(txt_Gateway_sub_folder, txt_Gateway, "// modbus address using 32bit");
                    saveGWData(txt_Gateway_sub_folder, null, "// copy this in canmodbusgateway directory");


                    saveGWData(txt_Gateway_sub_folder, txt_Gateway, "\r\n");


                    // The two files declare the array with different element types. After this
                    // point, the I/O, packed alarm and 32-bit status variable code appends the
                    // same address entries to both files.
                    saveGWData(null, txt_Gateway, "unsigned short modbus_float[] = {");

                    saveGWData(txt_Gateway_sub_folder, null, "int modbus_float[] = {");

                    // Drops the last four characters of fileName, for example "plant.xml" gives
                    // "plant". A name shorter than four characters makes Substring throw, and the
                    // method returns -1.
                    sw.WriteLine("<ControllerTemplate uid=\"20\" version=\"1.0\" encoding=\"UTF-8\" name=\"" + fileName.Substring( 0, fileName.Length - 4 ) + "\">");
                    sw.ChangeIndentLevel(1);


                    //=====================================================================
                    // alarms 
                    //=====================================================================
                    int base_registers = 0;



                    // Finds the ModbusIndex of the first alarm that passes the dependence check.
                    // The packed alarm export uses it as the first holding register. It stays 0
                    // when no alarm is valid, and ModbusIndex values of 0 are skipped by the same
                    // test.
                    for (int jj = 0; jj < scd.AlarmList.Count; jj++)
                    {
                        Alarm a = scd.AlarmList[jj];

                        if (UsefulFunctions.IsValidForDependence(scd, a.Dependence) == true)
                        {                        
                            if (base_registers == 0)
                                base_registers = a.ModbusIndex;
                        }

                    }

                    //=====================================================================
                    // analog input
                    //=====================================================================
                    sw.WriteLine("<Group id=\"1\" uid=\"" + UID + "\" name=\"I/O - AI\">");
                    sw.ChangeIndentLevel(1);
                    // Group ids 1 to 4 and their cache attributes "1" to "4" are fixed. This
                    // matches the order in which the AI, DI, DO and AO entries are appended to
                    // CacheEntries.
                    groupId = 1;
                    CacheEntry = new TCacheEntry();
                    // Walks the configured AI slots, 1-based, and emits points only for inputs
                    // with a variable name and a TypeCode other than empty or "NO". groupId
                    // numbers the emitted points, so skipped inputs leave no gaps.
                    for (int index = 1; index <= scd.AnalogInputInstance.AvailableAnalogInputNumber; index++)
                    {
                        AnalogInputConfig ai = scd.AnalogInputInstance.AIConfigList[index - 1];
                        string sName = "AI" + index;

                        if (ai.VariableName != "" && !string.IsNullOrEmpty(ai.TypeCode) && ai.TypeCode != "NO")
                        {
                            sName = Utils1.GetIODescr(scd.AnalogInputInstance.AIFunctionList, ai.VariableName);

                            sw.WriteLine("<Point id=\"" + groupId++ + "\" name=\"" + Translate2NetBiter(sName) + "\" cache=\"1\">");
                            sw.ChangeIndentLevel(1);
                            sw.WriteLine("<Type>ShowValue</Type>");
                            // Each AI has its own signed 16-bit register at BaseAIIndex + index.
                            // With the default 9732, AI1 reads 9733.
                            sw.WriteLine("<Address index=\"" + (Config.BaseAIIndex + index) + "\" type=\"Holding\" format=\"S16\"/>");
                            // Example: DecimalNumber 1 gives scaling 10 and decimals 1, so a raw
                            // value of 235 shows as 23.5.
                            sw.WriteLine("<Calculate scaling=\"" + (int)Math.Pow(10, ai.DecimalNumber) + "\" decimals=\"" + ai.DecimalNumber + "\"/>");
                            sw.ChangeIndentLevel(-1);
                            sw.WriteLine("</Point>");
                            // The entry's span grows to cover the used AI registers. Unused slots
                            // between used ones still fall inside the span and are read as well.
                            CacheEntry.AddRegister(Config.BaseAIIndex + index);
                            CacheEntry.increaseCounter(1);
                        }
                    }

                    // The entry is added even when no AI was emitted. It then has length 0 and is
                    // skipped in the Cache section, but it still takes id 1, which keeps the later
                    // cache ids aligned.
                    CacheEntries.Add(CacheEntry);
                    sw.ChangeIndentLevel(-1);
                    sw.WriteLine("</Group>");

                    //=====================================================================
                    // digital input
                    //=====================================================================
                    
                    sw.WriteLine("<Group id=\"2\" uid=\"" + UID + "\" name=\"I/O - DI\">");
                    sw.ChangeIndentLevel(1);
                    groupId = 1;
                    CacheEntry = new TCacheEntry();
                    // All used digital inputs share one 32-bit register at BaseDIIndex + 1, and
                    // each point picks out its bit with a mask.
                    for (int index = 1; index <= scd.DigitalInputInstance.AvailableDigitalInputNumber; index++)
                    {
                        DigitalIOConfig di = scd.DigitalInputInstance.DIConfigList[index - 1];
                        string sName = "DI" + index;

                        if (di.VariableName != "" && di.VariableName != "DI_Not_Used")
                            sName = Utils1.GetIODescr(scd.DigitalInputInstance.DIFunctionList, di.VariableName);


                        if (di.VariableName != "" && di.VariableName != "DI_Not_Used")
                        {
                            sw.WriteLine("<Point id=\"" + groupId++ + "\" name=\"" + Translate2NetBiter(sName) + "\" cache=\"2\">");
                            sw.ChangeIndentLevel(1);
                            sw.WriteLine("<Type>ShowValue</Type>");
                            // With the default base of 9728, every DI point reads register 9729 as
                            // U32.
                            sw.WriteLine("<Address index=\"" + (Config.BaseDIIndex + 1) + "\" type=\"Holding\" format=\"U32\"/>");

                            int mask = index - 1;
                            // Bits run byte-swapped: inputs 1 to 8 occupy the top byte, 9 to 16
                            // the next byte, and so on. Example: DI1 gives 0x01000000, DI8 gives
                            // 0x80000000, DI9 gives 0x00010000, and DI32 gives 0x00000080.
                            mask = (1 << mask % 8) << (8 * (3 - mask / 8));
                            sw.WriteLine("<Calculate mask=\"0x" + mask.ToString("X8") + "\"/>"); // hexadecimal value, required 8 places, so expand with zero.

                            sw.ChangeIndentLevel(-1);
                            sw.WriteLine("</Point>");

                            // Adding both halves of the U32 makes the cached span two registers
                            // wide, for example 9729 and 9730.
                            CacheEntry.AddRegister(Config.BaseDIIndex + 1);
                            CacheEntry.AddRegister(Config.BaseDIIndex + 2); // dummy
                        }
                    }
                    // The DI base is the first array element, so it carries no leading comma. It
                    // is written even when no DI point was emitted.
                    saveGWData(txt_Gateway_sub_folder, txt_Gateway, "" + (Config.BaseDIIndex));
                    CacheEntry.increaseCounter(2);

                    CacheEntries.Add(CacheEntry);

                    sw.ChangeIndentLevel(-1);
                    sw.WriteLine("</Group>");

                    sw.WriteLine("<Group id=\"3\" uid=\"" + UID + "\" name=\"I/O - DO\">");
                    sw.ChangeIndentLevel(1);
                    groupId = 1;
                    CacheEntry = new TCacheEntry();
                    // Works like the DI group, using BaseDOIndex. With the default 9730, DO points
                    // read U32 register 9731 with the same byte-swapped masks.
                    for (int index = 1; index <= scd.DigitalOutputInstance.AvailableDigitalOutputNumber; index++)
                    {
                        DigitalIOConfig d_i_o = scd.DigitalOutputInstance.DOConfigList[index - 1];
                        string sName = "DO" + index;

                        if (d_i_o.VariableName != "" && d_i_o.VariableName != "DO_Not_Used")
                            sName = Utils1.GetIODescr(scd.DigitalOutputInstance.DOFunctionList, d_i_o.VariableName);


                        if (d_i_o.VariableName != "" && d_i_o.VariableName != "DO_Not_Used")
                        {
                            sw.WriteLine("<Point id=\"" + groupId++ + "\" name=\"" + Translate2NetBiter(sName) + "\" cache=\"3\">");
                            sw.ChangeIndentLevel(1);
                            sw.WriteLine("<Type>ShowValue</Type>");

                            a_d = "Holding"; // the Modbus slave address always holding type, since most of the FW map its out as input.

                            sw.WriteLine("<Address index=\"" + (Config.BaseDOIndex + 1) + "\" type=\"" + a_d + "\" format=\"U32\"/>");

                            int mask = index - 1;

                            mask = (1 << mask % 8) << (8 * (3 - mask / 8));

                            sw.WriteLine("<Calculate mask=\"0x" + mask.ToString("X8") + "\"/>"); // hexadecimal value, required 8 places, so expand with zero.

                            sw.ChangeIndentLevel(-1);
                            sw.WriteLine("</Point>");

                            // Two registers are cached, for example 9731 and 9732, so the whole
                            // U32 is read in one request.
                            CacheEntry.AddRegister(Config.BaseDOIndex + 1);
                            CacheEntry.AddRegister(Config.BaseDOIndex + 2); // dummy
                        }
                    }
                    // Appends the DO base to the address arrays, after the DI base.
                    saveGWData(txt_Gateway_sub_folder, txt_Gateway, "," + (Config.BaseDOIndex));
                    CacheEntry.increaseCounter(2);

                    CacheEntries.Add(CacheEntry);

                    sw.ChangeIndentLevel(-1);
                    sw.WriteLine("</Group>");


                    //=====================================================================
                    // analog output
                    //=====================================================================
                    sw.WriteLine("<Group id=\"4\" uid=\"" + UID + "\" name=\"I/O - AO\">");
                    sw.ChangeIndentLevel(1);
                    groupId = 1;
                    CacheEntry = new TCacheEntry();
                    // Each used AO has its own S16 register at BaseAOIndex + index. With the
                    // default 9748, AO1 reads 9749.
                    for (int index = 1; index <= scd.AnalogOutputInstance.AvailableAnalogOutputNumber; index++)
                    {
                        AnalogOutputConfig ao = scd.AnalogOutputInstance.AOConfigList[index - 1];
                        string sName = "AO" + index;

                        if (ao.VariableName != "" && ao.VariableName != "AO_Not_Used")
                            sName = Utils1.GetIODescr(scd.AnalogOutputInstance.AOFunctionList, ao.VariableName);


                        if (ao.VariableName != "" && ao.VariableName != "AO_Not_Used")
                        {
                            sw.WriteLine("<Point id=\"" + groupId++ + "\" name=\"" + Translate2NetBiter(sName) + "\" cache=\"4\">");
                            sw.ChangeIndentLevel(1);
                            sw.WriteLine("<Type>ShowValue</Type>");
                            sw.WriteLine("<Address index=\"" + (Config.BaseAOIndex + index) + "\" type=\"Holding\" format=\"S16\"/>");

                            // A global DecimalsOnAO applies to every AO point. At 0 the element is
                            // left out and values are shown unscaled.
                            if (Config.DecimalsOnAO != 0)
                                sw.WriteLine("<Calculate scaling=\"" + (int)Math.Pow(10, Config.DecimalsOnAO) + "\" decimals=\"" + Config.DecimalsOnAO + "\"/>");

                            sw.ChangeIndentLevel(-1);
                            sw.WriteLine("</Point>");
                            CacheEntry.AddRegister(Config.BaseAOIndex + index);
                            CacheEntry.increaseCounter(1);
                        }
                    }

                    CacheEntries.Add(CacheEntry);
                    sw.ChangeIndentLevel(-1);
                    sw.WriteLine("</Group>");

                    // Parameters start at group 5, straight after the four fixed I/O groups. Later
                    // group ids are counted up from here.
                    groupId = 5;

                    //=====================================================================
                    // parameters
                    //=====================================================================
                    int param_group_id = groupId;
                    sw.WriteLine("<Group id=\"" + groupId + "\" uid=\"" + UID + "\" name=\"Parameters\">");
                    sw.ChangeIndentLevel(1);
                    CacheEntry = new TCacheEntry();
                    // Parameter entries use the configured timeout, 10 by default, instead of the
                    // entry default of 2.
                    CacheEntry.setCacheTimeout(Config.iParamTimeout);
                    int paramsToExport = 0;
                    // Exports each parameter that is not linked, not a status variable, valid for
                    // its dependence, selected for the gateway and not hidden. Status variables
                    // get their own groups later on.
                    for (int ii = 1; ii <= scd.ParamList.Count; ii++)
                    {
                        Parameter p = scd.ParamList[ii - 1];

                        // A Link of 0 or more marks a parameter that is linked to another one.
                        // Such parameters are never exported, here or in the status variable
                        // section.
                        if (p.Link >= 0)
                        {
                            continue;
                        }
                        if (p.StatusVarSelected)
                        {
                            continue;
                        }

                        if (UsefulFunctions.IsValidForDependence(scd, p.Dependence) == true) //* check for dependence *//
                        {

                            if (p.GatewaySelected == true)
                            {
                                // Hidden parameters are skipped before paramsToExport is
                                // incremented, so they use up no point id.
                                if (isHiddenVar(p))
                                    continue;
                                paramsToExport++;


                                // Starts a new group when this register lies 50 or more above the
                                // group's first register, which keeps each cache read under 50
                                // registers. A parameter with a lower index than FirstRegister
                                // does not split the group; instead AddRegister moves the start
                                // down.
                                if (CacheEntry.FirstRegister > 0 && (p.ModbusIndex - CacheEntry.FirstRegister) >= 50)
                                {
                                    CacheEntries.Add(CacheEntry);
                                    sw.ChangeIndentLevel(-1);
                                    sw.WriteLine("</Group>");
                                    groupId++;

                                    // The suffix counts groups within the parameters. The first
                                    // split gives groupId 6 and 6 - (5 - 1) = 2, so the group is
                                    // named "Parameters - G2".
                                    sw.WriteLine("<Group id=\"" + groupId + "\" uid=\"" + UID + "\" name=\"Parameters - G" + (groupId - (param_group_id - 1)) + "\">");


                                    sw.ChangeIndentLevel(1);
                                    CacheEntry = new TCacheEntry();
                                    CacheEntry.setCacheTimeout(Config.iParamTimeout);
                                }



                                // Point ids keep counting across split groups. The cache attribute
                                // CacheEntries.Count + 1 is the 1-based position the current entry
                                // will take when it is added. For example, after the four I/O
                                // entries, the first parameter group uses cache "5".
                                sw.WriteLine("<Point id=\"" + (paramsToExport) + "\" name=\"" + Translate2NetBiter(p.Description) + "\" cache=\"" + (CacheEntries.Count + 1) + "\">");
                                sw.ChangeIndentLevel(1);

                                // A read-only (RW 1) or disabled parameter is shown, otherwise it
                                // is settable. It becomes an Enum type when it has text values.
                                if (p.RW == 1 || p.Enabled == false)
                                {
                                    if (p.TextValues != null && p.TextValues.Length > 0)
                                        sw.WriteLine("<Type>ShowEnum</Type>");
                                    else
                                        sw.WriteLine("<Type>ShowValue</Type>");
                                }
                                else
                                {
                                    if (p.TextValues != null && p.TextValues.Length > 0)
                                        sw.WriteLine("<Type>SetEnum</Type>");
                                    else
                                        sw.WriteLine("<Type>SetValue</Type>");
                                }

                                sw.WriteLine("<Address index=\"" + p.ModbusIndex + "\" type=\"Holding\" format=\"S16\"/>");

                                // Pa values therefore use a fixed 0.1 scaling, for example a raw
                                // 250 with scaling 0.1 is shown as 2500.
                                if (TranslatePaScale && p.Unit == "Pa")
                                    sw.Write("<Calculate scaling=\"" + 0.1 + "\" decimals=\"" + 0 + "\"");
                                else
                                    sw.Write("<Calculate scaling=\"" + (int)Math.Pow(10, p.Decimals) + "\" decimals=\"" + p.Decimals + "\"");

                                // Limits are written only when both Min and Max are numeric.
                                // TranslateParamValToText reformats them using the saved culture's
                                // decimal separator.
                                if (Utils1.isNumber(p.Min) && Utils1.isNumber(p.Max))
                                    sw.Write(" min=\"" + TranslateParamValToText(p.Min) + "\" max=\"" + TranslateParamValToText(p.Max) + "\"");

                                sw.WriteLine("/>"); // end of calculate tag

                                // Text values are numbered from 0 in list order. For example, a
                                // normalised list "Off;On" is written as <Enum>0=Off;1=On</Enum>.
                                if (p.TextValues != null && p.TextValues.Length > 0)
                                {
                                    string tmp = Conversion.NormalizeEnumList(p.TextValues, false);

                                    string[] lstV = tmp.Split(new char[] { ';' });
                                    sw.Write("<Enum>");
                                    for (int v = 0; v < lstV.Length; v++)
                                    {
                                        if (v > 0)
                                            sw.Write(";");
                                        sw.Write("" + (v) + "=" + Translate2NetBiter(lstV[v]));
                                    }
                                    sw.WriteLine("</Enum>");
                                }

                                sw.ChangeIndentLevel(-1);
                                sw.WriteLine("</Point>");
                                CacheEntry.AddRegister(p.ModbusIndex);
                                CacheEntry.increaseCounter(1);
                            }
                        }
                    }
                    // The last parameter entry is added here. If no parameter was exported, it has
                    // length 0 and is skipped in the Cache section.
                    CacheEntries.Add(CacheEntry);
                    sw.ChangeIndentLevel(-1);
                    sw.WriteLine("</Group>");

                    /*
                     * ALARM
                     */
                    //================================================================================

                    int paramGroupId = groupId;
                    // Keeps the last parameter group id. The second event group uses it to work
                    // out its "G" suffix.
                    int maxRegister = paramGroupId;

                    // Counts alarms that pass the dependence check. The count is used as the point
                    // id in every alarm mode, and the event loop counts the same way so that its
                    // DSPoint references match.
                    int parametersAlarmsProcessed = 0;
                    // Maps an alarm's 1-based list position to the group holding its point. The
                    // coil and plain modes fill it, and the event loop reads it. The packed mode
                    // leaves it empty, so events then fall back to the current event group id.
                    Dictionary<int, int> alarmGroups = new Dictionary<int, int>();
                    groupId++;
                    CacheEntry = new TCacheEntry();
                    // Coil mode: one Bool coil per enabled alarm, with the group split every 50
                    // registers as for parameters.
                    if (Config.ExportAlarmsAsCoil)
                    {
                        sw.WriteLine("<Group id=\"" + groupId + "\" uid=\"" + UID + "\" name=\"Alarms\">");
                        sw.ChangeIndentLevel(1);

                        for (int ii = 1; ii <= scd.AlarmList.Count; ii++)
                        {
                            Alarm a = scd.AlarmList[ii - 1];

                            if (UsefulFunctions.IsValidForDependence(scd, a.Dependence) == true) //* check for dependence *//
                            {
                                parametersAlarmsProcessed++;
                                // Only alarms with AlarmEnabled "1" get a point. Disabled alarms
                                // still advance parametersAlarmsProcessed, so point ids can have
                                // gaps.
                                if (a.AlarmEnabled == "1")
                                {
                                    // The split is tested against FirstRegister, as in the
                                    // parameters. The first split gives groupId = paramGroupId + 2
                                    // and the name "Alarms - G2".
                                    if (CacheEntry.FirstRegister != 0 && (a.ModbusIndex - CacheEntry.FirstRegister) >= 50) // max 49
                                    {
                                        CacheEntries.Add(CacheEntry);
                                        sw.ChangeIndentLevel(-1);
                                        sw.WriteLine("</Group>");
                                        groupId++;
                                        sw.WriteLine("<Group id=\"" + groupId + "\" uid=\"" + UID + "\" name=\"Alarms - G" + (groupId - paramGroupId) + "\">");
                                        sw.ChangeIndentLevel(1);
                                        CacheEntry = new TCacheEntry();
                                    }

                                    // Records where this alarm's point lives, so its event can
                                    // reference the right group after splits.
                                    alarmGroups[ii] = groupId;
                                    sw.Write("<Point id=\"" + (parametersAlarmsProcessed) + "\" name=\"" + Translate2NetBiter(a.Description) + "\"");
                                    sw.WriteLine(" cache=\"" + (CacheEntries.Count + 1) + "\">");
                                    sw.ChangeIndentLevel(1);
                                    sw.WriteLine("<Type>ShowEnum</Type>");
                                    sw.WriteLine("<Address index=\"" + a.ModbusIndex + "\" type=\"Coil\" format=\"Bool\"/>");
                                    sw.WriteLine("<Calculate/>");
                                    // Translate2NetBiter leaves this fixed list unchanged, because
                                    // it holds no characters that need escaping.
                                    sw.WriteLine("<Enum>"+Translate2NetBiter("0=---;1=INACTIVE;2=ACTIVE;3=ACTIVE")+"</Enum>");
                                    sw.ChangeIndentLevel(-1);
                                    sw.WriteLine("</Point>");
                                    CacheEntry.AddRegister(a.ModbusIndex);
                                    CacheEntry.increaseCounter(1);
                                }
                            }
                        }
                    }
                    else if (Config.ExportAlarmsAsPackedArray)
                    {
                        sw.WriteLine("<Group id=\"" + groupId + "\" uid=\"" + UID + "\" name=\"Alarms\">");
                        sw.ChangeIndentLevel(1);

                        // Packed mode puts at most the first 88 list positions into the "Alarms"
                        // group. Later positions go to a second group with a separate base
                        // address.
                        var to_pack = 88;

                        if (scd.AlarmList.Count < to_pack)
                            to_pack = scd.AlarmList.Count;

                        for (int ii = 1; ii <= to_pack; ii++)
                        {
                            Alarm a = scd.AlarmList[ii - 1];

                            if (UsefulFunctions.IsValidForDependence(scd, a.Dependence) == true) //* check for dependence *//
                            {
                                parametersAlarmsProcessed++;
                                // Each run of 32 valid alarms shares one U32, which takes two
                                // holding registers. Example with base_registers 8500: alarms 1 to
                                // 32 read 8500, 33 to 64 read 8502, and 65 to 88 read 8504.
                                var ibase = base_registers + ((parametersAlarmsProcessed - 1) / 32) * 2;


                                sw.Write("<Point id=\"" + (parametersAlarmsProcessed) + "\" name=\"" + Translate2NetBiter(a.Description) + "\"");
                                sw.WriteLine(" cache=\"" + (CacheEntries.Count + 1) + "\">");
                                sw.ChangeIndentLevel(1);
                                sw.WriteLine("<Type>ShowEnum</Type>");
                                sw.WriteLine("<Address index=\"" + ibase + "\" type=\"Holding\" format=\"U32\"/>");

                                // Bit position within the U32. Example for the 33rd alarm: (33 -
                                // 1) % 32 = 0, so it uses mask 0x01000000 in byte-swapped order,
                                // or 0x00000001 with RBit.
                                var index = (parametersAlarmsProcessed - 1) % 32;
                                if (Config.ExportAlarmsAsPackedArrayRBit)
                                    index = (1 << index);
                                else
                                    index = (1 << (index % 8)) << (8 * (3 - index / 8));
                                sw.WriteLine("<Calculate mask=\"0x" + index.ToString("X8") + "\"/>"); // hexadecimal value, required 8 places, so expand with zero.


                                sw.WriteLine("<Enum>" + Translate2NetBiter("0=---;1=ACTIVE") + "</Enum>");
                                sw.ChangeIndentLevel(-1);
                                sw.WriteLine("</Point>");
                                // Fires for the first alarm of each 32-bit word (1, 33, 65, …). It
                                // appends the word's address minus one to both address arrays.
                                if (((parametersAlarmsProcessed - 1) % 32) == 0)
                                    saveGWData(txt_Gateway_sub_folder, txt_Gateway, "," + (ibase - 1));
                                // Both registers of the U32 are cached. All packed words share the
                                // one entry, so the cache read covers them all.
                                CacheEntry.AddRegister(ibase);
                                CacheEntry.AddRegister(ibase + 1);
                            }
                        }

                        // Alarms beyond position 88 go to group "Alarms - G2" with paramGroupId +
                        // 2. The same cache entry is kept, so their points carry the same cache
                        // id.
                        if (scd.AlarmList.Count > 88)
                        {
                            sw.ChangeIndentLevel(-1);
                            sw.WriteLine("</Group>");
                            groupId++;
                            sw.WriteLine("<Group id=\"" + groupId + "\" uid=\"" + UID + "\" name=\"Alarms - G2" + "\">");
                            sw.ChangeIndentLevel(1);

                            for (int ii = 89; ii <= scd.AlarmList.Count; ii++)
                            {
                                Alarm a = scd.AlarmList[ii - 1];

                                if (UsefulFunctions.IsValidForDependence(scd, a.Dependence) == true) //* check for dependence *//
                                {
                                    parametersAlarmsProcessed++;
                                    // The word address restarts from BaseAlarmIndex + 1, but the
                                    // running count keeps going. Example: if all of the first 88
                                    // were valid, the 89th alarm gives (88 / 32) * 2 = 4, so it
                                    // reads 12288 + 1 + 4 = 12293 with the default base.
                                    var ibase = Config.BaseAlarmIndex + 1 + ((parametersAlarmsProcessed - 1) / 32) * 2;


                                    sw.Write("<Point id=\"" + (parametersAlarmsProcessed) + "\" name=\"" + Translate2NetBiter(a.Description) + "\"");
                                    sw.WriteLine(" cache=\"" + (CacheEntries.Count + 1) + "\">");
                                    sw.ChangeIndentLevel(1);
                                    sw.WriteLine("<Type>ShowEnum</Type>");
                                    sw.WriteLine("<Address index=\"" + ibase + "\" type=\"Holding\" format=\"U32\"/>");

                                    var index = (parametersAlarmsProcessed - 1) % 32;
                                    if (Config.ExportAlarmsAsPackedArrayRBit)
                                        index = (1 << index);
                                    else
                                        index = (1 << (index % 8)) << (8 * (3 - index / 8));
                                    sw.WriteLine("<Calculate mask=\"0x" + index.ToString("X8") + "\"/>"); // hexadecimal value, required 8 places, so expand with zero.


                                    sw.WriteLine("<Enum>" + Translate2NetBiter("0=---;1=ACTIVE") + "</Enum>");
                                    sw.ChangeIndentLevel(-1);
                                    sw.WriteLine("</Point>");
                                    if (((parametersAlarmsProcessed - 1) % 32) == 0)
                                        saveGWData(txt_Gateway_sub_folder, txt_Gateway, "," + (ibase - 1));
                                    CacheEntry.AddRegister(ibase);
                                    CacheEntry.AddRegister(ibase + 1);

                                }
                                // This runs once for every list position from 89 on, valid or not.
                                // With 100 alarms it adds 1 + 99 / 16 = 7 to the counter on each
                                // pass.
                                CacheEntry.increaseCounter(1 + (scd.AlarmList.Count - 1) / 16);
                            }
                        }
                    }
                    else
                    {
                        // Plain mode: one Holding Bool register per valid alarm, whatever its
                        // AlarmEnabled value.
                        sw.WriteLine("<Group id=\"" + groupId + "\" uid=\"" + UID + "\" name=\"Alarms\">");
                        sw.ChangeIndentLevel(1);

                        for (int ii = 1; ii <= scd.AlarmList.Count; ii++)
                        {
                            Alarm a = scd.AlarmList[ii - 1];

                            if (UsefulFunctions.IsValidForDependence(scd, a.Dependence) == true) //* check for dependence *//
                            {
                                parametersAlarmsProcessed++;
                                // The split uses the entry's span width, not the distance from the
                                // first register. A group closes once its registers already span
                                // 50 or more.
                                if (CacheEntry.Len() >= 50) // max 49
                                {
                                    CacheEntries.Add(CacheEntry);
                                    sw.ChangeIndentLevel(-1);
                                    sw.WriteLine("</Group>");
                                    groupId++;
                                    sw.WriteLine("<Group id=\"" + groupId + "\" uid=\"" + UID + "\" name=\"Alarms - G" + (groupId - paramGroupId) + "\">");
                                    sw.ChangeIndentLevel(1);
                                    CacheEntry = new TCacheEntry();
                                }

                                // Records the group of every valid alarm, so each event can point
                                // at the right group after a split.
                                alarmGroups[ii] = groupId;
                                sw.Write("<Point id=\"" + (parametersAlarmsProcessed) + "\" name=\"" + Translate2NetBiter(a.Description) + "\"");

                                sw.WriteLine(" cache=\"" + (CacheEntries.Count + 1) + "\">");
                                sw.ChangeIndentLevel(1);

                                sw.WriteLine("<Type>ShowEnum</Type>");

                                if (Config.ExportAlarmsAsCoil)
                                    sw.WriteLine("<Address index=\"" + a.ModbusIndex + "\" type=\"Coil\" format=\"Bool\"/>");
                                else
                                    sw.WriteLine("<Address index=\"" + a.ModbusIndex + "\" type=\"Holding\" format=\"Bool\"/>");

                                sw.WriteLine("<Calculate/>");
                                sw.WriteLine("<Enum>" + Translate2NetBiter("0=---;1=INACTIVE;2=ACTIVE;3=ACTIVE") + "</Enum>");


                                sw.ChangeIndentLevel(-1);
                                sw.WriteLine("</Point>");
                                CacheEntry.AddRegister(a.ModbusIndex);
                                CacheEntry.increaseCounter(1);
                            }
                        }
                    }
                    // Adds the last alarm entry, whichever mode was used.
                    CacheEntries.Add(CacheEntry);
                    sw.ChangeIndentLevel(-1);
                    sw.WriteLine("</Group>");

                    //================================================================================

                    int statusVarIndex = -1;
                    // Finds the first non-linked parameter marked as a status variable. The status
                    // groups are built only if such a parameter exists.
                    for (int ii = 0; ii < scd.ParamList.Count; ii++)
                    {
                        if (scd.ParamList[ii].Link >= 0)
                        {
                            continue;
                        }
                        else if (scd.ParamList[ii].StatusVarSelected)
                        {
                            statusVarIndex = ii;
                            break;
                        }
                    }

                    if (statusVarIndex != -1)
                    {
                        groupId++;
                        int alarmGroup = groupId;
                        CacheEntry = new TCacheEntry();
                        // The first register and the menu description are preset from the first
                        // status variable. That way its own point does not trigger a group change
                        // in the loop below.
                        CacheEntry.AddRegister(scd.ParamList[statusVarIndex].ModbusIndex);

                        // The group name comes from the menu containing the variable, or
                        // "Statusvar" when the variable has no parent menu.
                        MenuElement menuElem = GetMenuElemFromParam(mcxs, scd.ParamList[statusVarIndex]);
                        if (menuElem != null)
                        {
                            CacheEntry.GroupDescription = menuElem.Description;
                        }
                        else
                        {
                            CacheEntry.GroupDescription = "Statusvar";
                        }


                        sw.WriteLine("<Group id=\"" + (groupId) + "\" uid=\"" + UID + "\" name=\"" + Translate2NetBiter(CacheEntry.GroupDescription) + "\">");
                        sw.ChangeIndentLevel(1);
                        int subgroupIndex = 0;
                        // The scan starts at the first status variable and uses the same Link and
                        // StatusVarSelected filters as the search above.
                        for (int ii = statusVarIndex; ii < scd.ParamList.Count; ii++)
                        {
                            string menuDescription = "";
                            Parameter p = scd.ParamList[ii];
                            if (p.Link >= 0)
                            {
                                continue;
                            }
                            else if (!p.StatusVarSelected)
                            {
                                continue;
                            }
                            menuElem = GetMenuElemFromParam(mcxs, p);
                            if (menuElem != null)
                            {
                                menuDescription = menuElem.Description;
                            }
                            else
                            {
                                menuDescription = "Statusvar";
                            }

                            if (UsefulFunctions.IsValidForDependence(scd, p.Dependence) == true) //* check for dependence *//
                            {
                                // Null text values are replaced with "" on the Parameter itself,
                                // so the Length checks below cannot throw.
                                if (p.TextValues == null)
                                    p.TextValues = "";

                                // Opens a new group when the register is 50 or more above the
                                // group's first register, when it lies below that register, or
                                // when the variable belongs to a different menu.
                                if ((p.ModbusIndex - CacheEntry.FirstRegister) >= 50 ||
                                    p.ModbusIndex < CacheEntry.FirstRegister ||
                                    (CacheEntry.GroupDescription != menuDescription))
                                {
                                    CacheEntries.Add(CacheEntry);
                                    sw.ChangeIndentLevel(-1);
                                    sw.WriteLine("</Group>");
                                    groupId++;

                                    // A menu change restarts the suffix count, so the new menu's
                                    // first group gets no suffix. A split within the same menu
                                    // gives "Menu - G2", then "G3", from (groupId - alarmGroup) +
                                    // 1.
                                    if (CacheEntry.GroupDescription != menuDescription)
                                        alarmGroup = groupId;

                                    if ((groupId - alarmGroup) > 0)
                                        sw.WriteLine("<Group id=\"" + (groupId) + "\" uid=\"" + UID + "\" name=\"" + Translate2NetBiter(menuDescription) + " - G" + ((groupId - alarmGroup) + 1) + "\">");
                                    else
                                        sw.WriteLine("<Group id=\"" + (groupId) + "\" uid=\"" + UID + "\" name=\"" + Translate2NetBiter(menuDescription) + "\">");
                                    sw.ChangeIndentLevel(1);
                                    CacheEntry = new TCacheEntry();
                                }

                                // Point ids count over all status groups and are never reset at a
                                // group change.
                                subgroupIndex++;

                                sw.WriteLine("<Point id=\"" + subgroupIndex + "\" name=\"" + Translate2NetBiter(p.Description) + "\" cache=\"" + (CacheEntries.Count + 1) + "\">");
                                sw.ChangeIndentLevel(1);

                                if (p.RW == 1 || p.Enabled == false)
                                {
                                    if (p.TextValues.Length > 0)
                                        sw.WriteLine("<Type>ShowEnum</Type>");
                                    else
                                        sw.WriteLine("<Type>ShowValue</Type>");
                                }
                                else
                                {
                                    if (p.TextValues.Length > 0)
                                        sw.WriteLine("<Type>SetEnum</Type>");
                                    else
                                        sw.WriteLine("<Type>SetValue</Type>");
                                }

                                sw.Write("<Address index=\"" + p.ModbusIndex + "\" type=\"Holding\" format=\"");

                                // Status variables can have their own data format; without a
                                // VarType they fall back to S16.
                                if (p.VarType == null || p.VarType.Length == 0)
                                {
                                    sw.Write("S16");
                                }
                                else
                                {
                                    // For 32-bit integer types, the register before ModbusIndex is
                                    // added to both address arrays.
                                    if (ConversionBasic.Is32bitIntVarType(p))
                                        saveGWData(txt_Gateway_sub_folder, txt_Gateway, "," + (p.ModbusIndex - 1));
                                    sw.Write(p.VarType);
                                }

                                sw.WriteLine("\"/>");

                                if (TranslatePaScale && p.Unit == "Pa")
                                    sw.Write("<Calculate scaling=\"" + 0.1 + "\" decimals=\"" + 0 + "\"");
                                else
                                    sw.Write("<Calculate scaling=\"" + (int)Math.Pow(10, p.Decimals) + "\" decimals=\"" + p.Decimals + "\"");

                                if (Utils1.isNumber(p.Min) && Utils1.isNumber(p.Max))
                                    sw.Write(" min=\"" + TranslateParamValToText(p.Min) + "\" max=\"" + TranslateParamValToText(p.Max) + "\"");

                                sw.WriteLine("/>"); // end of calculate tag

                                if (p.TextValues.Length > 0)
                                {
                                    string tmp = Conversion.NormalizeEnumList(p.TextValues, false);

                                    var lstV = tmp.Split(new char[] { ';' });
                                    sw.Write("<Enum>");
                                    for (int v = 0; v < lstV.Length; v++)
                                    {
                                        if (v > 0)
                                            sw.Write(";");
                                        sw.Write("" + v + "=" + Translate2NetBiter(lstV[v]));
                                    }
                                    sw.WriteLine("</Enum>");
                                }

                                sw.ChangeIndentLevel(-1);
                                sw.WriteLine("</Point>");
                                CacheEntry.AddRegister(p.ModbusIndex);
                                // Remembered so that the next status variable can detect a menu
                                // change.
                                CacheEntry.GroupDescription = menuDescription;
                                CacheEntry.increaseCounter(1);
                            }
                        }
                        CacheEntries.Add(CacheEntry);
                        sw.ChangeIndentLevel(-1);
                        sw.WriteLine("</Group>");
                    }

                    /*
                     *   End Status Variables
                     */
                    sw.WriteLine("<Cache>");
                    sw.ChangeIndentLevel(1);


                    // Writes one CacheEntry per non-empty entry, numbered by list position plus
                    // one. Ids match the cache attributes on the points, and skipped empty entries
                    // leave gaps in the ids rather than shifting them.
                    for (int Q = 0; Q < CacheEntries.Count; Q++)
                    {
                        TCacheEntry entry = CacheEntries[Q];
                        if (entry.Len() <= 0)
                            continue;

                        // Example: a span from 9733 to 9740 with timeout 2 gives index 9733,
                        // multiple 8 and timeout 2.
                        if (entry.getCacheTimeout() <= 1)
                            sw.WriteLine("<CacheEntry id=\"" + (Q + 1) + "\" timeout=\"" + entry.getCacheTimeout() + "\"><Address index=\"" + entry.FirstRegister + "\" type=\"Holding\" multiple=\"" + entry.Len() + "\"/></CacheEntry>");
                        else
                            sw.WriteLine("<CacheEntry id=\"" + (Q + 1) + "\" timeout=\"" + entry.getCacheTimeout() + "\"><Address index=\"" + entry.FirstRegister + "\" type=\"Holding\" multiple=\"" + entry.Len() + "\"/></CacheEntry>");
                    }

                    sw.ChangeIndentLevel(-1);
                    sw.WriteLine("</Cache>");

                    // The event DSPoint group defaults to the group right after the last parameter
                    // group. That is the first alarms group.
                    groupId = paramGroupId;

                    // paramGroupId + 1 is the id of the first alarm group, whichever alarm mode
                    // was used.
                    groupId++;
                    sw.WriteLine("<EventGroup id=\"1\" uid=\"" + UID + "\" name=\"Device connected\">");
                    sw.ChangeIndentLevel(1);
                    sw.WriteLine("<Event id=\"1\" name=\"Offline\" output=\"TRMGR\" class=\"1\" type=\"class1\" severity=\"1\">");
                    sw.ChangeIndentLevel(1);
                    sw.WriteLine("<TrigCondition type=\"Register\" interval=\"10\">");
                    sw.ChangeIndentLevel(1);
                    // The offline event watches point 1 of the first alarm group.
                    sw.WriteLine("<DSPoint group=\"" + groupId + "\" point=\"1\" />");
                    sw.WriteLine("<Operator>No response</Operator>");
                    sw.WriteLine("<Value>3</Value>");
                    sw.WriteLine("<Recipient users=\"true\" />");
                    sw.WriteLine("<Message subject=\"Offline\">Offline</Message>");
                    sw.ChangeIndentLevel(-1);
                    sw.WriteLine("</TrigCondition>");
                    sw.ChangeIndentLevel(-1);
                    sw.WriteLine("</Event>");
                    sw.ChangeIndentLevel(-1);
                    sw.WriteLine("</EventGroup>");

                    // The alarm event group reuses the first alarm group's id as its own id.
                    sw.WriteLine("<EventGroup id=\"" + groupId + "\" uid=\"" + UID + "\" name=\"Alarm Events\">");
                    sw.ChangeIndentLevel(1);


                    // Counting restarts so that event ids and DSPoint point numbers follow the
                    // same valid-alarm count used for the alarm points.
                    parametersAlarmsProcessed = 0;
                    for (int ii = 1; ii <= scd.AlarmList.Count; ii++)
                    {
                        Alarm a = scd.AlarmList[ii - 1];

                        if (UsefulFunctions.IsValidForDependence(scd, a.Dependence) == true) //* check for dependence *//
                        {
                            parametersAlarmsProcessed++;
                            // Opens a second event group at the first valid alarm from list
                            // position 89. This matches the 88-alarm split used for packed alarms.
                            if (ii >= 89 && groupId == paramGroupId + 1)
                            {
                                sw.ChangeIndentLevel(-1);
                                sw.WriteLine("</EventGroup>");
                                groupId++;
                                sw.WriteLine("<EventGroup id=\"" + groupId + "\" uid=\"" + UID + "\" name=\"Alarm Events - G" + (groupId - maxRegister) + "\">");
                                sw.ChangeIndentLevel(1);
                            }
                            // Events are written for any alarm whose AlarmEnabled is not "0". The
                            // coil export, by contrast, wrote points only for "1".
                            if (a.AlarmEnabled != "0")
                            {
                                sw.Write("<Event id=\"" + (parametersAlarmsProcessed) + "\" name=\"" + Translate2NetBiter(a.Description) + "\"");
                                sw.Write(" output=\"TRMGR\" class=\"1\" type=\"class1\" severity=\"");
                                // When both relays are set, the severity is "1".
                                if (a.AlarmRele && a.WarningRele)
                                    sw.Write("1");
                                else if (a.AlarmRele)
                                    sw.Write("2");
                                else
                                    if (a.WarningRele)
                                        sw.Write("3");
                                    else
                                        sw.Write("4");
                                sw.WriteLine("\">");
                                sw.ChangeIndentLevel(1);
                                sw.WriteLine("<TrigCondition type=\"Register\" interval=\"10\">");
                                sw.ChangeIndentLevel(1);
                                // Points are linked by the running count of valid alarms. This
                                // matches the point ids in the coil, packed and plain alarm groups.
                                sw.WriteLine("<DSPoint group=\"" + (alarmGroups.ContainsKey(ii) ? alarmGroups[ii] : groupId) + "\" point=\"" + (parametersAlarmsProcessed) + "\" />");
                                sw.WriteLine("<Operator>Over</Operator>");
                                // Coil and packed points hold 0 or 1, so "Over 0" triggers on 1.
                                // Plain points use the 0 to 3 enum, where "Over 1" triggers on 2
                                // or 3, both ACTIVE.
                                if (Config.ExportAlarmsAsCoil || Config.ExportAlarmsAsPackedArray)
                                    sw.WriteLine("<Value>0</Value>");
                                else
                                    sw.WriteLine("<Value>1</Value>");
                                sw.WriteLine("<Recipient users=\"true\" />");
                                // The alarm description is used both as the mail subject and as
                                // the body.
                                sw.WriteLine("<Message subject=\"" + Translate2NetBiter(a.Description) + "\">" + Translate2NetBiter(a.Description) + "</Message>");
                                sw.ChangeIndentLevel(-1);
                                sw.WriteLine("</TrigCondition>");
                                sw.ChangeIndentLevel(-1);
                                sw.WriteLine("</Event>");
                            }
                        }
                    }

                    sw.ChangeIndentLevel(-1);
                    sw.WriteLine("</EventGroup>");




                    //====================================================

                    sw.ChangeIndentLevel(-1);
                    sw.WriteLine("</ControllerTemplate>");

                    // Closes the arrays. The CAN/RS485 copy gets a -1 end marker before the
                    // closing brace.
                    saveGWData(null, txt_Gateway, "};");
                    saveGWData(txt_Gateway_sub_folder, null, ",-1};");

                    // The writers are closed here on the success path. If an exception is thrown,
                    // the finally block releases them.
                    txt_Gateway.Close();
                    if (txt_Gateway_sub_folder != null)
                        txt_Gateway_sub_folder.Close();
                }
            }
            catch (Exception)
            {
                // Any failure, such as I/O errors or a short fileName, is reported only through
                // the -1 result. Files already written may be incomplete.
                return -1;
            }
            finally
            {
                if (txt_Gateway != null)
                    txt_Gateway.Dispose();
                if (txt_Gateway_sub_folder != null)
                    txt_Gateway_sub_folder.Dispose();
                // The caller's culture is restored on every path, including the early return and
                // the exception path.
                Thread.CurrentThread.CurrentCulture = OrigCultureInfo;
            }
            return 1;
        }

        /// <summary>
        /// Finds the menu item for the parameter's variable name and returns its parent's menu.
        /// Returns null when the item is missing or its parent is not a menu.
        /// </summary>
        internal static MenuElement GetMenuElemFromParam(ShapeInterface_v2 mcxs, Parameter param)
        {
            MenuElement menuElem = null;
            TUIMenuItem item = mcxs.GetItemByName(param.VariableName);
            if (item != null)
            {
                TUIMenuItem parent = item.Parent;
                if (parent != null && parent.IsMenu)
                    menuElem = parent.Menu;
            }
            return menuElem;

        }

        /// <summary>
        /// Checks the parameter against each hide rule in turn and returns true on the first match.
        /// Example: address "8200" with count 3 hides ModbusIndex 8200, 8201 and 8202, while a
        /// count of 0 hides nothing.
        /// </summary>
        protected Boolean isHiddenVar(Parameter a)
        {
            int addr = -1;
            for (int C = 0; C < Config.HideVars.Count; C++)
            {
                string add = Config.HideVars[C].address;
                // A numeric address is always treated as a register range, never as a variable
                // name.
                if (int.TryParse(add, out addr))
                {
                    if (a.ModbusIndex >= addr && a.ModbusIndex < (addr + Config.HideVars[C].count))
                        return true;
                }
                else
                {
                    if (add == a.VariableName)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Temporarily switches to the saved culture to read its decimal separator, then switches
        /// back to the current one. It needs OrigCultureInfo to have been set by SaveToXml.
        /// </summary>
        private string TranslateParamValToText(string s)
        {
            var tmp = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = OrigCultureInfo;
            // Formats 2.3 in the saved culture and takes the character after the "2". This is "."
            // under en-US and "," under cultures that use a comma.
            var dec = (2.3).ToString().Substring(1, 1);
            s = s.Replace(".", dec);
            s = s.Replace(dec, "");
            System.Threading.Thread.CurrentThread.CurrentCulture = tmp;
            return s;
        }
    }
}
