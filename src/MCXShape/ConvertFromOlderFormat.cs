using System;
using System.Collections.Generic;

namespace MCXShape
{
    class ConvertFromOlderFormat
    {

    
        /// <summary>
        /// converts data in order to ensure they are correct and compatible with V3.00.00 and above.
        /// </summary>
        /// <param name="mcxData"></param>
        public static void CheckAndConvertMcxDataToV3(MCXShapeData mcxData)
        {
            
            // The save flag starts cleared and is set again only by a branch that actually rewrote
            // the data (below and in the level conversion), so an unchanged file is not offered
            // for saving.
            Program.EnableSaveAfterConversion = false;

            // Only major and minor are compared (fields = 2), so "2.99.40" gives 29900 and
            // "3.00.07" gives 30000; patch-level differences never trigger this block. A version
            // string without exactly three fields yields -1, so it is treated as older and
            // converted.
            if (GetVersionValue(mcxData.McxShapeVersion, 2) < GetVersionValue("3.00.00", 2))
            {

                //if we have status vars let's convert them to parameters
                if (mcxData.StatusVarList.Count > 0)
                {
                    // New menu and parameter IDs start one above the current maximum, so converted
                    // status vars and their groups can never collide with existing IDs. Both
                    // maxima are taken before anything is added.
                    int menuID = GetMaxMenuId(mcxData) + 1;
                    int paramID = GetMaxParamId(mcxData) + 1;

                    //create group for status vars
                    MenuElement mG = new MenuElement();
                    mG.Label = "STV";
                    mG.Description = "Status var";
                    mG.MenuID = menuID++;
                    mG.ParentID = 1;
                    mG.Enabled = false;// disabled
                    mG.VariableName = "Menu_" + mG.Label + "_" + mG.MenuID.ToString();
                    mG.LanguageDescriptionList = new List<LanguageDescription>();
                    for (int k = 0; k < mcxData.LanguageList.Count; k++)
                    {
                        LanguageDescription ll = new LanguageDescription();
                        ll.Description = mG.Description;
                        ll.LanguageID = mcxData.LanguageList[k].Code;
                        mG.LanguageDescriptionList.Add(ll);
                    }
                    mcxData.MenuList.Add(mG);//insert group for status vars

                    int group = 0;
                    //find all groups
                    foreach (MenuElement mStatusVarGroup in mcxData.StatusVarGroupList)
                    {
                        //find all status var whose father is group
                        List<Parameter> listStatusVarInGroup = mcxData.StatusVarList.FindAll(
                            delegate(Parameter x)
                            {
                                return x.ParentID == mStatusVarGroup.MenuID;
                            }
                        );
                        // ParentID is set from the new "STV" menu's ID, which was already taken
                        // from menuID, so each group gets a later ID than its parent.
                        mStatusVarGroup.ParentID = mG.MenuID;// move group under the status var menu
                        mStatusVarGroup.MenuID = menuID++;
                        group++;

                        // Groups without a label are numbered by position in StatusVarGroupList,
                        // e.g. the third group becomes "G03". The counter rises for every group,
                        // labelled or not.
                        if (mStatusVarGroup.Label == null || mStatusVarGroup.Label.Trim() == string.Empty)
                            mStatusVarGroup.Label = "G" + group.ToString("00");//G01
                        mStatusVarGroup.Enabled = false;// disabled
                        // The VariableName is built after the label fallback and the new MenuID,
                        // so it always reflects both, e.g. "Menu_G03_57".
                        mStatusVarGroup.VariableName = "Menu_" + mStatusVarGroup.Label + "_" + mStatusVarGroup.MenuID.ToString();
                        mStatusVarGroup.LanguageDescriptionList = new List<LanguageDescription>();
                        for (int k = 0; k < mcxData.LanguageList.Count; k++)
                        {
                            LanguageDescription ll = new LanguageDescription();
                            ll.Description = mStatusVarGroup.Description;
                            ll.LanguageID = mcxData.LanguageList[k].Code;
                            mStatusVarGroup.LanguageDescriptionList.Add(ll);
                        }
                        
                        mcxData.MenuList.Add(mStatusVarGroup);

                        //point all status vars inside group to the new group id
                        foreach (Parameter p in listStatusVarInGroup)
                        {
                            // Reparenting happens after the group's new MenuID is assigned; doing
                            // it earlier would point the vars at the old, discarded ID.
                            p.ParentID = mStatusVarGroup.MenuID;// point to group
                        }
                    }

                    //prepare all status vars as parameters
                    foreach (Parameter p in mcxData.StatusVarList)
                    {
                        //update MCX structure of status vars
                        //-------------------------------------------------
                        p.StatusVarSelected = true;
                        // Status vars are numbered consecutively after the highest existing
                        // ParamID, in StatusVarList order.
                        p.ParamID = paramID++;
                        p.VariableName = GetValidVariableName(p.VariableName);
                        if (string.IsNullOrEmpty(p.VariableName))
                            p.VariableName = "SVars_" + p.Label + "_" + p.ParamID.ToString();

                        if (p.TextValues != null && p.TextValues != string.Empty)
                        {
                            // Enumerated text values give the index range: "Off;On;Auto" splits
                            // into three entries, so Min = "0" and Max = "2". Split always returns
                            // at least one element, so a single value "On" gives Max = "0".
                            string[] voci = p.TextValues.Split(new char[] { ';' });
                            if (voci.Length > 0)
                            {
                                p.Min = "0";
                                p.Max = (voci.Length - 1).ToString();
                            }

                            // Every language gets the same, untranslated text-value string;
                            // translations are left to the user.
                            p.LanguageTextValueList = new List<LanguageDescription>();
                            for (int k = 0; k < mcxData.LanguageList.Count; k++)
                            {
                                LanguageDescription ll = new LanguageDescription();
                                ll.Description = p.TextValues;
                                ll.LanguageID = mcxData.LanguageList[k].Code;
                                p.LanguageTextValueList.Add(ll);
                            }
                        }

                        #region update parameters part 2
                        //-------------------------------------------------
                        if (p.Visibility == null)
                            p.Visibility = "";
                        // Any existing description list is replaced by one entry per language,
                        // each holding the plain Description.
                        p.LanguageDescriptionList = new List<LanguageDescription>();
                        for (int k = 0; k < mcxData.LanguageList.Count; k++)
                        {
                            LanguageDescription ll = new LanguageDescription();
                            ll.Description = p.Description;
                            ll.LanguageID = mcxData.LanguageList[k].Code;
                            p.LanguageDescriptionList.Add(ll);
                        }
                        #endregion

                        //Add status vars as parameter
                        mcxData.ParamList.Add(p);
                    }
                }

                //free memory
                mcxData.StatusVarList = null;
                mcxData.StatusVarGroupList = null;

                foreach (Parameter p in mcxData.ParamList)
                {
                    // Read-only (RW = 2) is folded into RW = 0 with WritebleInOn = false; values
                    // other than 0, 1 and 2 are left as they are.
                    switch (p.RW)
                    {
                        case 0:
                            // parametro WRITE
                            p.WritebleInOn = true;
                            break;
                        case 1:
                            // parametro RW
                            p.WritebleInOn = true;
                            break;
                        case 2:
                            // parametro READ ONLY
                            p.WritebleInOn = false;
                            p.RW = 0;
                            break;
                    }
                    // Level conversion runs after the RW switch, so it sees the normalised RW (0
                    // for former read-only parameters).
                    if (mcxData.ApplicationTypeE >= ConversionTypeEnum.RC102)
                        //convert levels for MCX420 application
                        p.Level = LevelEnum.ConvertOldLevelToNew(p.Level, p.RW);
                }
                
                // Reached only for files older than 3.00, marking the converted data as needing a
                // save.
                Program.EnableSaveAfterConversion = true;

            }

            //convert level in old format
            if (mcxData.ApplicationTypeE < ConversionTypeEnum.RC102)
            {
                //RC102 Family
                int index = mcxData.ParamList.FindIndex(delegate(Parameter item) { return item.Level > 3; });
                if (index >= 0)
                {
                    foreach (Parameter p in mcxData.ParamList)
                    {
                        p.Level = LevelEnum.ConvertNewLevelToOld( p.Level);

                        //some parameters come with out-of-range values on levels
                        if (p.Level >= 4)
                        {
                            p.Level = 3;
                            p.RW = 1;
                        }
                    }
                    
                    Program.EnableSaveAfterConversion = true;
                }
            }

            #region update STRUCTURE_UIB_Device_Base_IO_Setting
            // initialize AITypeList, AOTypeList. 
            List<IOType> AITypeList = new List<IOType>();
            List<IOType> AOTypeList = new List<IOType>();
            // The reference lists act as the lookup table for DefineName, TypeID and BasicTypeID
            // of the types added below.
            InitializeIOTypeList(ref AITypeList, ref AOTypeList);

            //update Analog Input Type, that are fixed for all configurations
            if ((mcxData.AvailableAITypeList == null) || (mcxData.AvailableAITypeList.Count == 0))
            {
                mcxData.AvailableAITypeList = new List<IOType>();

                AvailableAIType availAIType = new AvailableAIType();
                availAIType.TypeCode = "NO";
                mcxData.AvailableAITypeList.Add(availAIType);

                availAIType = new AvailableAIType();
                availAIType.TypeCode = "NTC-10K";
                mcxData.AvailableAITypeList.Add(availAIType);

                availAIType = new AvailableAIType();
                availAIType.TypeCode = "0-5 V";
                mcxData.AvailableAITypeList.Add(availAIType);

                availAIType = new AvailableAIType();
                availAIType.TypeCode = "0-1 V";
                mcxData.AvailableAITypeList.Add(availAIType);

                availAIType = new AvailableAIType();
                availAIType.TypeCode = "0-10 V";
                mcxData.AvailableAITypeList.Add(availAIType);

                availAIType = new AvailableAIType();
                availAIType.TypeCode = "0-20 mA";
                mcxData.AvailableAITypeList.Add(availAIType);

                availAIType = new AvailableAIType();
                availAIType.TypeCode = "4-20 mA";
                mcxData.AvailableAITypeList.Add(availAIType);

                availAIType = new AvailableAIType();
                availAIType.TypeCode = "PT1000";
                mcxData.AvailableAITypeList.Add(availAIType);

                availAIType = new AvailableAIType();
                availAIType.TypeCode = "ONOFF";
                mcxData.AvailableAITypeList.Add(availAIType);

            }

            if (mcxData.ApplicationTypeE < ConversionTypeEnum.RC102)
            {

                // add missing type - compat mode
                int index = mcxData.AvailableAITypeList.FindIndex(delegate(IOType avItem) { return avItem.TypeID == 14; });
                if (index < 0)
                {
                    AvailableAIType availAIType = new AvailableAIType();
                    availAIType.TypeCode = "PT1000 HR";
                    mcxData.AvailableAITypeList.Add(availAIType);
                }
            }

            for (int k = 0; k < mcxData.AvailableAITypeList.Count; k++)
            {
                // Only entries with no DefineName are completed from the reference table; a
                // TypeCode not found there stays without DefineName and IDs.
                if (mcxData.AvailableAITypeList[k].DefineName == null)
                {
                    IOType II = frmSelectIOType.GetIOTypeFromString(AITypeList, mcxData.AvailableAITypeList[k].TypeCode);
                    if (II!= null)
                    {
                        mcxData.AvailableAITypeList[k].DefineName = II.DefineName;
                        mcxData.AvailableAITypeList[k].TypeID = II.TypeID;
                        mcxData.AvailableAITypeList[k].BasicTypeID = II.BasicTypeID;
                    }
                }

            }

            //update Analog Output Type, that are fixed for all configurations 
            if (mcxData.ApplicationTypeE < ConversionTypeEnum.RC102)
            {
                // Old-family files get the default analog output list when none exists; other
                // families keep whatever they have.
                if (mcxData.AvailableAOTypeList == null || mcxData.AvailableAOTypeList.Count == 0)
                {
                    mcxData.AvailableAOTypeList = new List<IOType>();

                    AvailableAOType availAOType = new AvailableAOType();
                    availAOType.TypeCode = "NO";
                    mcxData.AvailableAOTypeList.Add(availAOType);

                    availAOType = new AvailableAOType();
                    availAOType.TypeCode = "0-10 V";
                    mcxData.AvailableAOTypeList.Add(availAOType);

                    availAOType = new AvailableAOType();
                    availAOType.TypeCode = "PPM";
                    mcxData.AvailableAOTypeList.Add(availAOType);

                    availAOType = new AvailableAOType();
                    availAOType.TypeCode = "PWM";
                    mcxData.AvailableAOTypeList.Add(availAOType);

                    //RC102 Family
                    availAOType = new AvailableAOType();
                    availAOType.TypeCode = "EXV";
                    mcxData.AvailableAOTypeList.Add(availAOType);
                            
                }
            }

            bool isEXVpresent = false;
            for (int k = 0; k < mcxData.AvailableAOTypeList.Count; k++)
            {
                if (mcxData.AvailableAOTypeList[k].DefineName == null)
                {
                    IOType II = frmSelectIOType.GetIOTypeFromString(AOTypeList, mcxData.AvailableAOTypeList[k].TypeCode);
                    if (II != null)
                    {
                        mcxData.AvailableAOTypeList[k].DefineName = II.DefineName;
                        mcxData.AvailableAOTypeList[k].TypeID = II.TypeID;
                        mcxData.AvailableAOTypeList[k].BasicTypeID = II.BasicTypeID;
                    }
                }

                if (mcxData.AvailableAOTypeList[k].TypeCode == "EXV")
                {
                    isEXVpresent = true;

                    // An EXV entry whose BasicTypeID is 64 is reset to the table value (1 for
                    // "EXV"), or to 1 if the lookup fails.
                    if (mcxData.AvailableAOTypeList[k].BasicTypeID == 64)
                    {
                        IOType II = frmSelectIOType.GetIOTypeFromString(AOTypeList, mcxData.AvailableAOTypeList[k].TypeCode);
                        if (II != null)
                            mcxData.AvailableAOTypeList[k].BasicTypeID = II.BasicTypeID;
                        else
                            mcxData.AvailableAOTypeList[k].BasicTypeID = 1;
                    }
                }

            }

            // Old-family files must offer EXV; it is appended with values copied from the
            // reference table, where "EXV" is present.
            if (!isEXVpresent && mcxData.ApplicationTypeE < ConversionTypeEnum.RC102)
            {
                IOType II = frmSelectIOType.GetIOTypeFromString(AOTypeList, "EXV");
                AvailableAOType availAOType = new AvailableAOType();
                availAOType.TypeID = II.TypeID;
                availAOType.DefineName = II.DefineName;
                availAOType.TypeCode = II.TypeCode;
                availAOType.BasicTypeID = II.BasicTypeID;
                mcxData.AvailableAOTypeList.Add(availAOType);
            }

            #endregion

            // The 2017 upgrade runs on every load, whatever the file version, after the V3
            // conversion.
            UpgradeOldFormat_2017(mcxData);
        }

        /// <summary>
        ///  Convert an string of a version to an integer. Version string must be composed of 3 fields.
        /// </summary>
        /// <param name="sVersion"></param>
        /// <param name="fields">Fields to be converted</param>
        /// <returns></returns>
        public static int GetVersionValue(string sVersion, int fields)
        {
            int ret = 0;
            string[] vals = sVersion.Split(new char[] { '.' });
            if (vals.Length != 3)
                return -1;

            if (fields > 0)
                ret = Convert.ToInt32(vals[0]) * 10000;

            if (fields > 1)
                ret += Convert.ToInt32(vals[1]) * 100;

            if (fields > 2)
                ret += Convert.ToInt32(vals[2]);

            return ret;
        }



        /// <summary>
        /// Returns 0 for an empty menu list, so the first new ID is 1.
        /// </summary>
        public static int GetMaxMenuId(MCXShapeData mcxData)
        {
            int max = 0;
            foreach (MenuElement m in mcxData.MenuList)
            {
                if (m.MenuID > max)
                    max = m.MenuID;
            }
            return max;
        }

        /// <summary>
        /// Returns 0 for an empty parameter list, so the first new ID is 1.
        /// </summary>
        public static int GetMaxParamId(MCXShapeData mcxData)
        {
            int max = 0;
            foreach (Parameter p in mcxData.ParamList)
            {
                if (p.ParamID > max)
                    max = p.ParamID;
            }
            return max;
        }
       
        
        /// <summary>
        /// Conversion function from a given previous version
        /// </summary>
        /// <param name="frm">Current form</param>
        /// <param name="mcxData">The current MCX, parent-settings</param>
        /// <returns></returns>
        public static bool ConvertFromPreviousVersion(frmOne frm, MCXShapeData mcxData)
        {
            return true;
        }
       
        #region conversion from older format
        //convert function for upgrades in brach 2017

        /// <summary>
        /// Builds the lists of known analog input and analog output types
        /// </summary>
        /// <param name="AITypeList"></param>
        /// <param name="AOTypeList"></param>
        public static void InitializeIOTypeList(ref List<IOType> AITypeList, ref List<IOType> AOTypeList)
        {
            AITypeList = new List<IOType>();
            AOTypeList = new List<IOType>();
            IOType io = new IOType();
            io.TypeID = 0;
            io.TypeCode = "NO";
            io.DefineName = "IOMNG_AI_NO";
            io.BasicTypeID = 0;
            AITypeList.Add(io);
            io = new IOType();
            io.TypeID = 1;
            io.TypeCode = "NTC-10K";
            io.DefineName = "IOMNG_AI_NTC_10K";
            io.BasicTypeID = 1;
            AITypeList.Add(io);
            io = new IOType();
            io.TypeID = 2;
            io.TypeCode = "0-5 V";
            io.DefineName = "IOMNG_AI_0_5V";
            io.BasicTypeID = 2;
            AITypeList.Add(io);
            io = new IOType();
            io.TypeID = 3;
            io.TypeCode = "0-1 V";
            io.DefineName = "IOMNG_AI_0_1V";
            io.BasicTypeID = 7;
            AITypeList.Add(io);
            io = new IOType();
            io.TypeID = 4;
            io.TypeCode = "0-10 V";
            io.DefineName = "IOMNG_AI_0_10V";
            io.BasicTypeID = 8;
            AITypeList.Add(io);
            io = new IOType();
            io.TypeID = 5;
            io.TypeCode = "0-20 mA";
            io.DefineName = "IOMNG_AI_0_20mA";
            io.BasicTypeID = 9;
            AITypeList.Add(io);
            io = new IOType();
            io.TypeID = 6;
            io.TypeCode = "4-20 mA";
            io.DefineName = "IOMNG_AI_4_20mA";
            io.BasicTypeID = 3;
            AITypeList.Add(io);
            io = new IOType();
            io.TypeID = 7;
            io.TypeCode = "PT1000";
            io.DefineName = "IOMNG_AI_PT1000";
            io.BasicTypeID = 6;
            AITypeList.Add(io);
            io = new IOType();
            io.TypeID = 8;
            io.TypeCode = "ONOFF";
            io.DefineName = "IOMNG_AI_ONOFF";
            io.BasicTypeID = 10;
            AITypeList.Add(io);
            io = new IOType();
            io.TypeID = 9;
            io.TypeCode = "NTC-100K";
            io.DefineName = "IOMNG_AI_NTC_100K";
            io.BasicTypeID = 1;
            AITypeList.Add(io);
            io = new IOType();
            io.TypeID = 10;
            io.TypeCode = "NI1000TK5";
            io.DefineName = "IOMNG_AI_NI1000TK5";
            io.BasicTypeID = 6;
            AITypeList.Add(io);
            io = new IOType();
            io.TypeID = 11;
            io.TypeCode = "0-5 V NOP";
            io.DefineName = "IOMNG_AI_0_5V_NOP";
            io.BasicTypeID = 14;
            AITypeList.Add(io);
            io = new IOType();
            io.TypeID = 12;
            io.TypeCode = "NTC-2K";
            io.DefineName = "IOMNG_AI_NTC_2K";
            io.BasicTypeID = 1;
            AITypeList.Add(io);
            io = new IOType();
            io.TypeID = 13;
            io.TypeCode = "NTC-TABLE";
            io.DefineName = "IOMNG_AI_NTC_TABLE";
            io.BasicTypeID = 1;
            AITypeList.Add(io);
            io = new IOType();
            io.TypeID = 14;
            io.TypeCode = "PT1000 HR";
            io.DefineName = "IOMNG_AI_PT1000_HR";
            io.BasicTypeID = 18;
            AITypeList.Add(io);

            IOType io1 = new IOType();
            io1.TypeID = 0;
            io1.TypeCode = "NO";
            io1.DefineName = "IOMNG_AO_NO";
            io1.BasicTypeID = 0;
            AOTypeList.Add(io1);
            io1 = new IOType();
            io1.TypeID = 1;
            io1.TypeCode = "0-1 V";
            io1.DefineName = "IOMNG_AO_0_1V";
            io1.BasicTypeID = 7;
            AOTypeList.Add(io1);
            io1 = new IOType();
            io1.TypeID = 2;
            io1.TypeCode = "0-5 V";
            io1.DefineName = "IOMNG_AO_0_5V";
            io1.BasicTypeID = 2;
            AOTypeList.Add(io1);
            io1 = new IOType();
            io1.TypeID = 3;
            io1.TypeCode = "0-10 V";
            io1.DefineName = "IOMNG_AO_0_10V";
            io1.BasicTypeID = 8;
            AOTypeList.Add(io1);
            io1 = new IOType();
            io1.TypeID = 4;
            io1.TypeCode = "PPM";
            io1.DefineName = "IOMNG_AO_PPM";
            io1.BasicTypeID = 4;
            AOTypeList.Add(io1);
            io1 = new IOType();
            io1.TypeID = 5;
            io1.TypeCode = "PWM";
            io1.DefineName = "IOMNG_AO_PWM";
            io1.BasicTypeID = 5;
            AOTypeList.Add(io1);
            io1 = new IOType();
            io1.TypeID = 6;
            io1.TypeCode = "FREQ";
            io1.DefineName = "IOMNG_AO_FREQ";
            io1.BasicTypeID = 11;
            AOTypeList.Add(io1);
            io1 = new IOType();
            io1.TypeID = 7;
            io1.TypeCode = "DIGOUT";
            io1.DefineName = "IOMNG_AO_DIGOUT";
            io1.BasicTypeID = 10;
            AOTypeList.Add(io1);
            io1 = new IOType();
            io1.TypeID = 8;
            io1.TypeCode = "EXV";
            io1.DefineName = "IOMNG_AO_EXV";
            io1.BasicTypeID = 1;
            AOTypeList.Add(io1);
        }

        /// <summary>
        /// Returns a valid variable name built from the given name
        /// </summary>
        /// <param name="inputName"></param>
        public static string GetValidVariableName(string inputName)
        {
            return ShapeInterface_v2.GetValidVariableName(inputName);
        }

        /// <summary>
        /// Moves the EDF XML tags of the parameters into the gateway tag list
        /// </summary>
        /// <param name="mcxData"></param>
        /// <returns></returns>
        private static bool ConvertXMLTags(MCXShapeData mcxData)
        {
            bool modified = false;
            foreach (Parameter p in mcxData.ParamList)
            {
                if (!string.IsNullOrEmpty(p.EDFXmlTag))
                {
                    //UPGRADE
                    string cTag = EDFUtils.GetEDFDeviceSpecificTag(mcxData, p.EDFXmlTag, "");
                    if (!string.IsNullOrEmpty(cTag)) cTag += ";";
                    EDFUtils.SetEDFXmlTag(mcxData, p.EDFXmlTag, cTag + p.VariableName, null);
                    p.EDFXmlTag = null;
                    modified = true;
                }
            }
            return modified;
        }

        #region IO DataMgmt for EDF groups
        /// <summary>
        /// In the problematic format using EDFGroups, variables could be contained in any Root submenu (external submenu).
        /// Once that format was in use, ALL EDFGroups are translated into Root external submenus.
        /// In the worse scenario (one variable assigned multiple times) we will have the corresponding variable in all
        /// Root submenus, like ALL other non-edf variables. Otherwise the variable will appear in its place.
        /// This code translates all EDFGroups defined in the MCX configuration into Root's external submenus to generate a new
        /// MNU_EDF menu and to use EDFGroups as standard tags.
        /// </summary>
        /// <param name="mcxData"></param>
        /// <returns></returns>
        private static bool ConvertEDFGroupTags(MCXShapeData mcxData)
        {
            // Every load with mcxData in this file is matched by a load with null before
            // returning; keep that pairing on any new exit path.
            ShapeInterface_v2 vars = ShapeInterface_v2.LoadDataWithNoConversionFromOldFormat(mcxData);
            //get the MNU_EDF menu or create a new one to collect all new EDF variables with a proper layout
            TUIMenuItem eMenu = vars.RootMenu.GetSubItem("MNU_EDF");
            // A MNU_EDF menu that already has children means this conversion was done earlier; the
            // method only normalises that state and returns false.
            if (eMenu != null && eMenu.SubItems != null && eMenu.SubItems.Count > 0)
            {
                //ops, somehow someone added a new custom structure on it, ...means this conversion has already been done!
                if (eMenu.SubItems.Count <= 2 && eMenu.SubItems[0].Description == "Overview")
                {
                    //MNU_ED4 exist as single external submenu, with a submenu as Overview, convert to the new format, the original one
                    TUIMenuItem source = eMenu;
                    // The final argument true renames without updating references, as the trailing
                    // note says.
                    vars.UpdateVariableName(source, "MNU_ED4", true); //renaming without updating references!
                    source.Label = "ED4";
                    vars.SetDescr(source, "EN", source.Label);

                    TUIMenuItem target = eMenu.SubItems[0];
                    vars.UpdateVariableName(target, "MNU_ED4_OVERVIEW", true);
                    if (mcxData.GatewayData != null) mcxData.GatewayData.CustomED4Menu = true;
                }

                //if modified (perform the opposite operation and go ahead is fine) Save "Device" struct
                if (mcxData.GatewayData != null) mcxData.GatewayData.EDFGroups = null;
                ShapeInterface_v2.LoadDataWithNoConversionFromOldFormat(null);

                //quit, my work has been done!
                return false;
            }

            eMenu = vars.RootMenu.GetSubItem("MNU_EDF");
            bool modified = false;
            for (int i = 0; i < mcxData.ParamList.Count; i++)
            {
                Parameter p = mcxData.ParamList[i];
                if (!string.IsNullOrEmpty(p.EDFGroup)) //group not empty!
                {
                    string cTag = p.EDFGroup;
                    bool AllKeyword = false;
                    // A group written in parentheses is a keyword, e.g. "(all)" becomes "all" with
                    // AllKeyword set. Other keywords are skipped, but their EDFGroup is still
                    // cleared below.
                    if (cTag.StartsWith("(") && cTag.EndsWith(")"))
                    {
                        cTag = cTag.Substring(1, cTag.Length - 2);
                        AllKeyword = true;
                    }


                    //keywords other than "all" are not supported
                    if (!AllKeyword || cTag.ToLower() == "all")
                    {
                        //add external menu MNU_EDF if does not exist
                        if (eMenu == null) eMenu = TEDFMenuEditForm.CreateEDFMenu(vars,2);

                        //look for the menu description
                        TUIMenuItem SWMenuItem = SearchForDescription(eMenu, cTag);
                        if (SWMenuItem == null && cTag.ToLower() == "all")
                        {
                            // "all" maps to the predefined MNU_EDF_ALL item when no child with
                            // that description exists.
                            SWMenuItem = vars.GetItemByName("MNU_EDF_ALL");
                            //update all structure
                            vars.SetDescr(SWMenuItem, "EN", cTag);
                        }
                        if (SWMenuItem == null)
                        {
                            SWMenuItem = vars.CreateMenu(eMenu, null);
                            //update all structure
                            vars.SetDescr(SWMenuItem, "EN", cTag);
                        }

                        // The parameter is added as a reference; it stays where it was in its
                        // original menu.
                        vars.AddParameterReference(SWMenuItem, vars.GetItemByName(p.VariableName));
                    }
                    //remove EDFGRoup for this parameter
                    p.EDFGroup = null;
                    modified = true;
                }
            }
            //if modified (perform the opposite operation and go ahead is fine) Save "Device" struct
            if (mcxData.GatewayData != null) mcxData.GatewayData.EDFGroups = null;
            ShapeInterface_v2.LoadDataWithNoConversionFromOldFormat(null);

            return modified; //ok
        }
        
        /// <summary>
        /// Walks the tag tree depth first and replaces only an exact, whole VarList match; a name
        /// inside a ';'-separated list is not replaced.
        /// </summary>
        internal static void UpdateVariableNameInTags(EDFTagListItem EDFTag, string cOldName, string cNewName)
        {
            if (EDFTag == null) return;
            if (EDFTag.VarList == cOldName) EDFTag.VarList = cNewName;
            if (EDFTag.SubTags != null)
                foreach(EDFTagListItem sTag in EDFTag.SubTags)
                    UpdateVariableNameInTags(sTag, cOldName, cNewName);
        }

        /// <summary>
        /// This function search the first item that matches the given description
        /// </summary>
        /// <param name="Root"></param>
        /// <param name="cDescr"></param>
        /// <returns></returns>
        private static TUIMenuItem SearchForDescription(TUIMenuItem Root, string cDescr)
        {
            if (Root == null || Root.SubItems == null)
                return null;

            // The comparison ignores case and only direct children are searched; the first match
            // wins.
            return Root.SubItems.Find(delegate(TUIMenuItem m) { return String.Compare(m.Description, cDescr, true) == 0; });
        }
        #endregion


        /// <summary>
        /// Checks whether the current MCXShapeData structure is from an older format or not.
        /// Upgrading coudl be a note (PatchErrorsInMCXS) or even and old MCXShape file (saved by one of the old MCXShape released exes).
        /// OIn both cases, the result is an upgraded MCXShapeData data structure composed by all required fields.
        /// </summary>
        /// <param name="mcxData"></param>
        /// <returns>True if the data have been modified, need to be stored later o...</returns>
        public static bool UpgradeOldFormat_2017(MCXShapeData mcxData)
        {
            bool ret = false;
            //First of all patch MCX data to prevent useless errors during file processing
            //these fixes are referred to branch 2016
            #region patch for root menu without variable name
            if (mcxData.MenuList != null && mcxData.MenuList.Count >= 1 && (string.IsNullOrEmpty(mcxData.MenuList[0].VariableName))) {
                mcxData.MenuList[0].VariableName = "MNU_ROOT";
            }
            #endregion
            
            #region patch for hotspot menu
            // These fixed names are applied only in the design build and only to menus found by
            // their English description text.
            if (mcxData.MenuList != null && mcxData.MenuList.Count >= 1 && Program.IsRunningIntoDesign)
            {
                //Status var
                int index = mcxData.MenuList.FindIndex(delegate(MenuElement item) { return item.Description == "Status var"; });
                if (index >= 0)
                {
                    mcxData.MenuList[index].VariableName = "MNU_STV_1";
                }
                //Hotspot
                index = mcxData.MenuList.FindIndex(delegate(MenuElement itemMenu) { return itemMenu.Description == "MCX Design Hotspots"; });
                if (index >= 0)
                {
                    mcxData.MenuList[index].VariableName = "MNU_LOG_1";
                }
            }
            #endregion

            //Apply correction for wrong serialized data 1st
            PatchErrorsInMCXS(mcxData);

            // Patching runs a second time only when tags were moved, since moving them changes the
            // gateway tag list.
            if (ConvertXMLTags(mcxData))
                PatchErrorsInMCXS(mcxData);

            //Now translate EDF tags to groups
            ConvertEDFGroupTags(mcxData);

            //The following function has been added considering that PatchErrorsInMCXS cleans some unlinked menus
            PatchTopLevelMenus(mcxData);

            PatchAK2AlarmLabel(mcxData);

            if (UsefulFunctions.isAK2Device(mcxData))
            {
                mcxData.ParameterModbusAddressEditable = true;
                mcxData.AutoAssignStatusVarAddr = false;
            }


            //From branch 2019 on, rebuild with ED4 settings
            if (mcxData.GatewayData != null && mcxData.GatewayData.EDFMenuName == null)
            {
                ShapeInterface_v2 vars = ShapeInterface_v2.LoadDataWithNoConversionFromOldFormat(mcxData);
                if (mcxData.GatewayData.CustomEDFGroups)
                {
                    mcxData.GatewayData.CustomEDFGroups = false;
                    mcxData.GatewayData.EDFMenuName = "MNU_EDF";
                    mcxData.GatewayData.ED3MenuName = mcxData.GatewayData.EDFMenuName;
                    //the new mode has a new MNU_EDF menu, force custom
                    if (vars.GetItemByName("MNU_EDF") == null && vars.GetItemByName("MNU_ED3") != null)
                    {
                        TUIMenuItem MenuEDf = vars.GetItemByName("MNU_ED3");
                        int nTotalVars = CountTotalVars(MenuEDf);
                        // An ED3 menu with up to 300 parameters, counted recursively, is renamed
                        // to MNU_EDF; a larger one keeps its name and stays the ED3 menu.
                        if (nTotalVars <= 300)
                        {
                            MenuEDf.Label = "EDF";
                            vars.SetDescr(MenuEDf, "EN", "EDF");
                            vars.UpdateVariableName(MenuEDf, "MNU_EDF" ,true);

                        }
                        else
                        {
                            mcxData.GatewayData.ED3MenuName = "MNU_ED3";
                        }
                    }

                    //redundant
                    TUIMenuItem aa = vars.GetItemByName("MNU_ED3");
                    // ED3 points to MNU_ED3 whenever that menu still exists with children,
                    // overriding the assignment above.
                    if (aa != null && aa.SubItems.Count >= 1) mcxData.GatewayData.ED3MenuName = "MNU_ED3";
                }
                else if (mcxData.MenuList.Count > 0)
                {
                    // Without custom groups both EDF and ED3 use the root menu's variable name.
                    mcxData.GatewayData.EDFMenuName = mcxData.MenuList[0].VariableName;
                    mcxData.GatewayData.ED3MenuName = mcxData.GatewayData.EDFMenuName;
                }

                // CustomED4Menu is a one-shot flag set by ConvertEDFGroupTags; it is consumed
                // here. ED4 falls back to the ED3 menu when MNU_ED4 is missing or empty.
                if (mcxData.GatewayData.CustomED4Menu)
                {
                    mcxData.GatewayData.CustomED4Menu = false;
                    TUIMenuItem ed4 = vars.GetItemByName("MNU_ED4");
                    if (ed4 == null || ed4.SubItems.Count < 1) mcxData.GatewayData.ED4MenuName = mcxData.GatewayData.ED3MenuName;
                    else mcxData.GatewayData.ED4MenuName = "MNU_ED4";
                    
                }
                else
                {
                    mcxData.GatewayData.ED4MenuName = mcxData.GatewayData.ED3MenuName;
                }

                ShapeInterface_v2.LoadDataWithNoConversionFromOldFormat(null);
            }

            //Associate ISOLanguageCode
            foreach (LanguageElement l in mcxData.LanguageList)
            {
                if (string.IsNullOrEmpty(l.ISOLanguageCode))
                {
                    // Only empty ISO codes are filled. DK and DN both map to Danish, BR and PR
                    // both to Brazilian Portuguese, and unknown codes stay empty.
                    if (l.Code == "EN") l.ISOLanguageCode = "en-GB";
                    else if (l.Code == "DK" || l.Code == "DN") l.ISOLanguageCode = "da-DK";
                    else if (l.Code == "DE") l.ISOLanguageCode = "de-DE";
                    else if (l.Code == "FR") l.ISOLanguageCode = "fr-FR";
                    else if (l.Code == "IT") l.ISOLanguageCode = "it-IT";
                    else if (l.Code == "CN") l.ISOLanguageCode = "zh-CN";
                    else if (l.Code == "ES") l.ISOLanguageCode = "es-ES";
                    else if (l.Code == "BR") l.ISOLanguageCode = "pt-BR";
                    else if (l.Code == "RU") l.ISOLanguageCode = "ru-RU";
                    else if (l.Code == "PR") l.ISOLanguageCode = "pt-BR";
                }
            }

            
            //Now fix MCXShapeData structure
            for (int i = 0; i < mcxData.AlarmList.Count; i++)
            {
                Alarm a = mcxData.AlarmList[i];
                // Pre-increment hands out the next unused item ID, so LastItemID always holds the
                // last ID given.
                if (a.AlarmID < 1) a.AlarmID = ++mcxData.LastItemID;
                if (string.IsNullOrEmpty(a.VarType)) a.VarType = "U1";//boleans by default
            }

            //analog input
            for (int i = 1; i < mcxData.AnalogInputInstance.AIFunctionList.Count; i++)
            {
                IOFunction ial = mcxData.AnalogInputInstance.AIFunctionList[i];
                if (ial.IOCategory == IOCategoryEnum.Undefined) ial.IOCategory = IOCategoryEnum.AI; //just in case not corrected
                if (ial.ParamID < 1) ial.ParamID = ++mcxData.LastItemID;//just in case not corrected
                if (string.IsNullOrEmpty(ial.VarType)) ial.VarType = "S16";//S16 by default 
                // Type references are turned into DefineNames using the available-type list.
                // Example: "NTC-10K" becomes "IOMNG_AI_NTC_10K", and "NO" becomes "".
                ial.DefaultType = ConvertIOType(mcxData.AvailableAITypeList, ial.DefaultType);
                ial.IOTypeAllowed = ConvertIOType(mcxData.AvailableAITypeList, ial.IOTypeAllowed);
            }

            //analog output
            for (int i = 1; i < mcxData.AnalogOutputInstance.AOFunctionList.Count; i++)
            {
                IOFunction aol = mcxData.AnalogOutputInstance.AOFunctionList[i];
                if (aol.IOCategory == IOCategoryEnum.Undefined) aol.IOCategory = IOCategoryEnum.AO; //just in case not corrected
                if (aol.ParamID < 1) aol.ParamID = ++mcxData.LastItemID; //just in case not corrected
                if (string.IsNullOrEmpty(aol.VarType)) aol.VarType = "S16";//S16 by default
                aol.DefaultType = ConvertIOType(mcxData.AvailableAOTypeList, aol.DefaultType);
                aol.IOTypeAllowed = ConvertIOType(mcxData.AvailableAOTypeList, aol.IOTypeAllowed);
            }

            //digital input
            for (int i = 1; i < mcxData.DigitalInputInstance.DIFunctionList.Count; i++)
            {
                IOFunction v = mcxData.DigitalInputInstance.DIFunctionList[i];
                if (v.IOCategory == IOCategoryEnum.Undefined) v.IOCategory = IOCategoryEnum.DI; //just in case not corrected
                if (v.ParamID < 1) v.ParamID = ++mcxData.LastItemID; //just in case not corrected
                if (string.IsNullOrEmpty(v.VarType)) v.VarType = "U1";//boleans by default
                v.DefaultType = ConvertIOType(mcxData.AvailableDITypeList, v.DefaultType);
                v.IOTypeAllowed = ConvertIOType(mcxData.AvailableDITypeList, v.IOTypeAllowed);
            }

            //digital output
            for (int i = 1; i < mcxData.DigitalOutputInstance.DOFunctionList.Count; i++)
            {
                IOFunction vv = mcxData.DigitalOutputInstance.DOFunctionList[i];
                if (vv.IOCategory == IOCategoryEnum.Undefined) vv.IOCategory = IOCategoryEnum.DO; //just in case not corrected
                if (vv.ParamID < 1) vv.ParamID = ++mcxData.LastItemID; //just in case not corrected
                if (string.IsNullOrEmpty(vv.VarType)) vv.VarType = "U1";//boleans by default
                vv.DefaultType = ConvertIOType(mcxData.AvailableDOTypeList, vv.DefaultType);
                vv.IOTypeAllowed = ConvertIOType(mcxData.AvailableDOTypeList, vv.IOTypeAllowed);
            }

            //analog input configuration
            foreach(AnalogInputConfig cfg in mcxData.AnalogInputInstance.AIConfigList)
            {
                cfg.TypeCode = ConvertIOType(mcxData.AvailableAITypeList, cfg.TypeCode);
            }

            //analog output configuration
            foreach(AnalogOutputConfig cfg in mcxData.AnalogOutputInstance.AOConfigList)
            {
                cfg.TypeCode = ConvertIOType(mcxData.AvailableAOTypeList, cfg.TypeCode);
            }

            //Measurement unit
            for (int i = 0; i < mcxData.PreassignedMUnit.Count; i++)
            {
                // Unnamed units are named by position, e.g. index 2 becomes "UNITS_3".
                if (string.IsNullOrEmpty(mcxData.PreassignedMUnit[i].Name))
                    mcxData.PreassignedMUnit[i].Name = "UNITS_" + (i + 1);

            }

            //entry in MCX with the old constant: feature branch 2019 #REAL_UINT
            foreach (Parameter p in mcxData.ParamList)
            {
                // The old placeholder is swapped for the enum name, and its per-language texts are
                // dropped because they no longer apply.
                if (p.TextValues == "$ActiveLanguageList")
                {
                    p.TextValues = "ENUM_ActiveLanguages";
                    p.LanguageTextValueList = null;
                    ret = true;
                }
            }

            // Runs after all items above are created or renamed, so every one of them gets a
            // language list matching LanguageList.
            FixMissingDescriptions(mcxData);

            //Badly configured MCX might lack modbus addresses on active IO functions,
            //so ensure the right modbus address is assigned to all of them
            ShapeInterface_v2 vv2 = ShapeInterface_v2.LoadDataWithNoConversionFromOldFormat(mcxData);
            foreach (TUIMenuItemIO io in vv2.GetAllIOFunctions())
            {
                // Only active IO functions with an address below 1 get one; inactive ones are left
                // at 0.
                if (io.ModbusAddress < 1)
                {
                    if (vv2.IsActive(io)) {
                        vv2.AssignModbusAddress(io);
                        ret = true;
                    }
                }
            }

            ShapeInterface_v2.LoadDataWithNoConversionFromOldFormat(null);

            //Remove parameters linked to other items and reset parent references
            for (int i = mcxData.ParamList.Count-1; i >= 0 ; i--)
            {
                //no longer needed
                mcxData.ParamList[i].ParentID = 0;
                // Link >= 0 marks a parameter that is a link to another item; such entries are
                // dropped from the list.
                if (mcxData.ParamList[i].Link >= 0)
                    mcxData.ParamList.RemoveAt(i);
            }



            //update to all upgrades done in older formats
            ret = UpgradeOldFormat_2019(mcxData) || ret;

            return ret;

        }


        /// <summary>
        /// Step by step upgrade of MCXShape after many improvements
        /// </summary>
        /// <param name="mcxData"></param>
        /// <returns>True if the data have been modified, need to be stored later</returns>
        public static bool UpgradeOldFormat_2019(MCXShapeData mcxData)
        {
            bool ret = false;

            // Turning on IncludeNameInCDF is the only change here that reports true; the
            // three-decimal flag below is set silently.
            if (!mcxData.IncludeNameInCDF && mcxData.ApplicationTypeE < ConversionTypeEnum.RC102)
            {
                mcxData.IncludeNameInCDF = true;
                ret = true;
            }

            //Upgrade the flag Enable3DecimalsForParameter if parameters with 3 decimals are added
            if (!mcxData.Enable3DecimalsForParameter)
            {
                // Any parameter with 3 or more decimals turns the flag on; this code never turns
                // it off.
                foreach (Parameter p in mcxData.ParamList)
                    if (p.Decimals >= 3)
                        mcxData.Enable3DecimalsForParameter = true;
            }

            return ret;
        }
        #endregion
        
        private static string ConvertIOType(List<IOType> IOTList, string cType)
        {
            // Null or empty input becomes "", as does "NO".
            if (string.IsNullOrEmpty(cType)) return "";
            else if (cType.IndexOf(";") >= 0)
            {
                string cType1 = "";
                // A ';' in the value marks a list, and ',' is then also a separator. Example:
                // "NO;0-10 V" becomes ";IOMNG_AI_0_10V;". Every item ends with ';', and an item
                // mapped to "NO" leaves an empty slot.
                string[] ibits = cType.Split(new char[] {';', ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string cstr in ibits)
                {
                    cType1 = cType1 + ConvertIOType(IOTList, cstr) + ";";
                }
                return cType1;
            }
            else
            {
                //NO is a good translation for ""
                if (cType == "NO") return "";

                if (IOTList != null) { 
                    // Matches either a DefineName or a TypeCode, so already converted values map
                    // to themselves and the conversion can run repeatedly.
                    IOType iot = IOTList.Find(delegate(IOType tt) { return tt.DefineName == cType || tt.TypeCode == cType; });
                    if (iot != null && cType != "NO")
                        return iot.DefineName;
                }
                // Values not found in the list, or when the list is null, are returned unchanged.
                return cType;
            }
        }

        /// <summary>
        /// Function that counts all variables
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        private static int CountTotalVars(TUIMenuItem m)
        {
            // Counts parameters in all nested submenus; menu items themselves are not counted.
            if (m == null || m.SubItems == null) return 0; 
            int nvars = 0;
            foreach (TUIMenuItem it in m.SubItems)
            {
                if (it.IsParam) nvars++;
                else if (it.IsMenu) nvars += CountTotalVars(it);
            }
            return nvars;
        }

        /// <summary>
        /// This function removes leading and trailing white spaces from strings (i.e. variable names)
        /// </summary>
        /// <param name="s"></param>
        private static void TrimString(ref string s)
        {
            // Null and empty strings are left as they are.
            if (!string.IsNullOrEmpty(s)) s =  s.Trim();
        }

        /// <summary>
        /// Certain MCX data are incorrect mostly because they have been modified by hand, those should be fixed here
        /// </summary>
        /// <param name="mcxData"></param>
        /// <returns></returns>
        public static bool PatchErrorsInMCXS(MCXShapeData mcxData){
            bool ret = false;

            //The only mandatory file for any MCX event if there is not a single measurement unit required!!!
            if (mcxData.PreassignedMUnit == null || mcxData.PreassignedMUnit.Count == 0)
            {
                //if requested return the blank measurement unit!!!! a unit MUST be provided always!
                //by convention the Unit 0 must be the blank one.
                mcxData.PreassignedMUnit = new List<MeasurementUnit>();
                // Unit 0 must be the blank unit; other code relies on that index.
                mcxData.PreassignedMUnit.Add(new MeasurementUnit(0, "", "UNITS_BLANK"));
                mcxData.PreassignedMUnit.Add(new MeasurementUnit(1, "°C", "UNITS_DEGC"));
                mcxData.PreassignedMUnit.Add(new MeasurementUnit(2, "K", "UNITS_KELVIN"));
                mcxData.PreassignedMUnit.Add(new MeasurementUnit(3, "°F", "UNITS_DEGF"));
                mcxData.PreassignedMUnit.Add(new MeasurementUnit(4, "bar", "UNITS_BAR"));
                mcxData.PreassignedMUnit.Add(new MeasurementUnit(5, "%", "UNITS_PERCENT"));
                mcxData.PreassignedMUnit.Add(new MeasurementUnit(6, "Time", "UNITS_TIME"));
                mcxData.PreassignedMUnit.Add(new MeasurementUnit(7, "Psi", "UNITS_PSI"));
                ret = true;
            }

            //38699 Configuration Tool 2.04.2 - Missing variable name 
            //AppStringList items without a variable name get one built from their CodeID
            foreach(DescriptionStructure p in mcxData.GeneralStringsInstance.AppStringList)
            {
                // Example: CodeID 12 gives "DESC_STRING_12".
                if (string.IsNullOrEmpty(p.VariableName))
                {
                    p.VariableName = "DESC_STRING_" + p.CodeID.ToString();
                    ret = true;
                }
            }

            //38615 Configuration Tool 2.04.2 – Wrong formatting in the xml file
            //Also nameID = 1 must be MNU_EDF. Fix in case it is not.
            foreach (MenuElement m in mcxData.MenuList)
                if (m.ParentID == 1 && m.VariableName == "MENU_EDF")
                {
                    m.VariableName = "MNU_EDF";
                    //it was a wrong level, needed to remove all level orders to defer order construction at run time
                    foreach (MenuElement mm in mcxData.MenuList) mm.SubItemsOrder = null;
                    ret = true;
                    break;
                }

            //tag names in lower case
            if (mcxData.GatewayData != null)
            {
                List<EDFTagListItem> tgs = mcxData.GatewayData.EDFXMLTagList;
                if (tgs != null)
                {
                    foreach (EDFTagListItem t in tgs)
                    {
                        // Tags are stored in lower case. ToLower uses the current culture.
                        if (t.TagName != t.TagName.ToLower())
                        {
                            t.TagName = t.TagName.ToLower();
                            ret = true;
                        }
                    }
                }

            }

            if (mcxData.GatewayData != null && mcxData.GatewayData.NormalizedDevice != null && mcxData.GatewayData.NormalizedDevice.SubTags != null && mcxData.GatewayData.NormalizedDevice.SubTags.Count >= 1)
            {
                //This error is called from devices upto 2.00.1.39: the "device" VariableName was considered duplicated and forced to Device
                if (mcxData.GatewayData.NormalizedDevice.SubTags.Count >= 2)
                {
                    if (mcxData.GatewayData.NormalizedDevice.SubTags[0].TagName == "Device" &&
                        mcxData.GatewayData.NormalizedDevice.SubTags[1].TagName == "device")
                    {
                        mcxData.GatewayData.NormalizedDevice.SubTags.RemoveAt(0);
                    }
                    else
                        mcxData.GatewayData.NormalizedDevice.SubTags.RemoveAt(1);
                }

                // This call comes before NormalizedDeviceServices.Device is read on the next line;
                // keep the two in this order.
                NormalizedDeviceServices.GetClassDefinition(null);
                if (mcxData.GatewayData.NormalizedDevice.SubTags[0].TagName != NormalizedDeviceServices.Device.TagName)
                {
                    mcxData.GatewayData.NormalizedDevice.SubTags[0].TagName = NormalizedDeviceServices.Device.TagName;
                }
                // Class checks start at the "device" class and recurse through the tag tree.
                ret |= PatchUpperLowerCases("device", mcxData.GatewayData.NormalizedDevice.SubTags[0].SubTags);
            }

            //now remove parameters and menus with broken references
            while (true)
            {
                List<int> originalReference = new List<int>();
                List<int> originalMenuReference = new List<int>();

                foreach (Parameter p1 in mcxData.ParamList) originalReference.Add(p1.ParamID);
                foreach (MenuElement p1 in mcxData.MenuList) originalMenuReference.Add(p1.MenuID);
                foreach (IOFunction p1 in mcxData.AnalogInputInstance.AIFunctionList) originalReference.Add(p1.ParamID);
                foreach (IOFunction p1 in mcxData.AnalogOutputInstance.AOFunctionList) originalReference.Add(p1.ParamID);
                foreach (IOFunction p1 in mcxData.DigitalInputInstance.DIFunctionList) originalReference.Add(p1.ParamID);
                foreach (IOFunction p1 in mcxData.DigitalOutputInstance.DOFunctionList) originalReference.Add(p1.ParamID);

                List<object> tobeDeleted = new List<object>();
                foreach (Parameter p in mcxData.ParamList)
                {
                    //delete objects pointing to invalid parameters or menus
                    if (p.Link >= 0 && !originalReference.Contains(p.Link)) tobeDeleted.Add(p);
                    else if (p.ParentID > 0 && !originalMenuReference.Contains(p.ParentID)) tobeDeleted.Add(p);
                }
                foreach (MenuElement p in mcxData.MenuList)
                {
                    if (p.ParentID > 0 && !originalMenuReference.Contains(p.ParentID)) tobeDeleted.Add(p);
                }

                foreach (object elementToDel in tobeDeleted)
                {
                    // Removal is deferred until after the scan so the lists are not changed while
                    // being enumerated.
                    if (elementToDel is Parameter) mcxData.ParamList.Remove((Parameter)elementToDel);
                    if (elementToDel is MenuElement) mcxData.MenuList.Remove((MenuElement)elementToDel);
                }
                if (tobeDeleted.Count == 0)
                {
                    break;
                }
            }

            //patch bad names in enums
            if (mcxData.Enums != null)
            {
                foreach (TEnum enu in mcxData.Enums)
                {
                    // Enum names are normalised only when they differ from their valid form.
                    if (enu.Name != null && (enu.Name != GetValidVariableName(enu.Name)))
                    {
                        enu.Name = GetValidVariableName(enu.Name);
                        ret = true;
                    }
                    foreach (TEnumItem item in enu.EnumItems)
                    {
                        if (item.Name == null)
                        {
                            // A null item name is built from the description.
                            item.Name = GetValidVariableName(item.Description);
                            ret = true;
                        }
                        else if (item.Name != GetValidVariableName(item.Name))
                        {
                            item.Name = GetValidVariableName(item.Name);
                            ret = true;
                        }
                    }
                }
            }

            //017651 Configuration Tool 2.02.3 - Null exception
            foreach (MenuElement m in mcxData.MenuList)
            {
                if (string.IsNullOrEmpty(m.VariableName))
                {
                    // Example: label "SET" with MenuID 7 gives "Menu_SET_7".
                    m.VariableName = "Menu_" + m.Label + "_" + m.MenuID.ToString();
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Updates all NormalizedDevice class tags (recursive) to match class case
        /// </summary>
        /// <param name="TagClass"></param>
        /// <param name="tags"></param>
        /// <returns></returns>
        static bool PatchUpperLowerCases(string TagClass, List<EDFTagListItem> tags)
        {
            bool ret = false;
            NormalizedDeviceServices.TNormalizedDeviceTagDef classDef;
            if (tags != null)
            {
                classDef = NormalizedDeviceServices.GetClassDefinition(TagClass);

                foreach (EDFTagListItem t in tags)
                {
                    if (classDef != null)
                    {
                        //adjust to the class type
                        NormalizedDeviceServices.TNormalizedDeviceTagDef subTag = classDef.GetSubTagByName(t.TagName);
                        // An exact name lookup is tried first, then a case-insensitive search, so
                        // "Temp" is corrected to the class spelling.
                        if (subTag == null) subTag = classDef.SubTags.Find(delegate(NormalizedDeviceServices.TNormalizedDeviceTagDef tc)
                        {
                            return string.Compare(tc.TagName, t.TagName,true) == 0;
                        });
                        if (subTag != null && t.TagName != subTag.TagName)
                        {
                            t.TagName = subTag.TagName;
                            ret = true;
                        }
                        if (subTag == null)
                        {
                            // Tags not defined for the class are marked here and removed in the
                            // loop below; their subtags are not visited.
                            t.TagName = "TO_BE_DELETED";
                        } else ret |= PatchUpperLowerCases(subTag.TagClassType, t.SubTags);
                    }
                    else ret |= PatchUpperLowerCases(null, t.SubTags);
                }

                //remove tags that are not defined for the current class or duplicated
                for (int i = tags.Count - 1; i >= 0; i--)
                {
                    if (tags[i].TagName == "TO_BE_DELETED")
                    {
                        tags.RemoveAt(i);
                        ret = true;
                    }
                    else
                    {
                        List<EDFTagListItem> dup = tags.FindAll(delegate(EDFTagListItem t) { return t.TagName == tags[i].TagName; });
                        if (dup.Count > 1)
                        {
                            tags.RemoveAt(i);
                            ret = true;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// This function translates an old application type to PC550Family, moving settings level parameters to service level
        /// </summary>
        /// <param name="mcxData"></param>
        internal static void ChangeApplicationType(MCXShapeData mcxData)
        {
            if (mcxData.ApplicationTypeE >= ConversionTypeEnum.RC102) return;

            if (mcxData.ApplicationTypeE < ConversionTypeEnum.RC102)
            {
                //RC102 in old format, settings level
                foreach (Parameter p in mcxData.ParamList)
                {
                    // Level 0 read/write parameters move to level 4 before the type is switched.
                    if (p.Level == 0 && p.RW == 1)
                    {
                        p.Level = 4;
                    }
                }
            }
            
            mcxData.ApplicationTypeE = ConversionTypeEnum.PC550Family;
        }

        /// <summary>
        /// Perform a fix on TopLevelMenus as it is crucial that EDF,ED4 and internal_devices are at 
        /// the root level
        /// </summary>
        /// <param name="mcxData"></param>
        private static void PatchTopLevelMenus(MCXShapeData mcxData)
        {
            if (mcxData.MenuList != null)
            {
                foreach (MenuElement m in mcxData.MenuList)
                {
                    //these are special parts of the menu, that  were incorrectly assigned
                    if (m.VariableName == "MNU_EDF" || m.VariableName == "MNU_ED4" || m.VariableName == "MNU_internal_Devices")
                    {
                        m.ParentID = 0;
                    }
                }
                //remove them from the root menu SubItemsOrder if they exist
                if (mcxData.MenuList.Count > 0 && mcxData.MenuList[0].SubItemsOrder != null)
                    mcxData.MenuList[0].SubItemsOrder = mcxData.MenuList[0].SubItemsOrder.Replace("MNU_EDF", "").Replace("MNU_ED4", "").Replace("MNU_internal_Devices", "");
            }
        }
        /// <summary>
        /// Moves the ED4 overview menu to the root level in place of the old ED4 menu
        /// </summary>
        /// <param name="mcxData"></param>
        private static void PatchED4MenuStructure(MCXShapeData mcxData)
        {
            if (mcxData.MenuList != null)
            {
                MenuElement oldMenu = null, newMenu = null;
                foreach (MenuElement m in mcxData.MenuList)
                {
                    if (m.VariableName == "MNU_ED4_OVERVIEW")
                    {
                        newMenu = m;
                    }
                    else if (m.VariableName == "MNU_ED4")
                    {
                        oldMenu = m;
                    }
                }
                if (newMenu != null)
                {
                    // The old ED4 menu is renamed first so the overview can take the name MNU_ED4.
                    oldMenu.VariableName = "MNU_ED4_BAD";
                    oldMenu.SubItemsOrder = oldMenu.SubItemsOrder.Replace("MNU_ED4_OVERVIEW", "");
                    newMenu.VariableName = "MNU_ED4";
                    newMenu.ParentID = 0;
                    newMenu.Label = "ED4";
                    newMenu.Description = newMenu.Label;
                    newMenu.LanguageDescriptionList = null;

                    // Tag references to the overview menu are renamed to follow it.
                    UpdateVariableNameInTags(mcxData.GatewayData.NormalizedDevice, "MNU_ED4_OVERVIEW", newMenu.VariableName);

                    foreach (MenuElement m in mcxData.MenuList)
                    {
                        // Children of the old ED4 menu move under the new one and are renamed
                        // MNU_ED4_HIDDEN.
                        if (m.ParentID == oldMenu.MenuID)
                        {
                            m.VariableName = "MNU_ED4_HIDDEN";
                            m.ParentID = newMenu.MenuID;
                        }
                    }
                    mcxData.MenuList.Remove(oldMenu);
                }
            }
        }

        /// <summary>
        /// This function is used to fix AK2 alarm numbers in labels for ED4
        /// </summary>
        /// <param name="mcxData"></param>
        private static void PatchAK2AlarmLabel(MCXShapeData mcxData)
        {
            if (!UsefulFunctions.isAK2Device(mcxData))
                return;
            //Do the entire process only if labels are shorter than 5 characters
            if (mcxData.AlarmList == null || mcxData.AlarmList.Count < 1) return;

            Alarm a = mcxData.AlarmList[0];
            // Only the first alarm's label decides whether the whole list is reformatted.
            if (a.Label != null && a.Label.Length < 5)
            {
                //the convention is to use A0000 instead of just A0!
                foreach (Alarm al in mcxData.AlarmList){
                    // The first character is skipped and the rest must parse as a number. Example:
                    // "A7" becomes "A0007". A label of five or more characters is left as it is.
                    if (al.Label != null && al.Label.Length < 5 && al.Label.Length > 1)
                    {
                        int n;
                        if (Int32.TryParse(al.Label.Substring(1), out n)){
                            al.Label = "A" + n.ToString("D4");
                        }
                    }
                }
            }
        }

        #region fixing references
        /// <summary>
        /// 1) In case there is not a single language, add English as default.
        /// 2) Patch all MCXShapeData class member to update description.
        /// If the file contains an empty list of language descriptions it stops working,
        /// so creating the strings by default is required to mitigate this problem!
        /// </summary>
        /// <param name="mcxData"></param>
        internal static void FixMissingDescriptions(MCXShapeData mcxData)
        {
            // At least one language must exist; English is added as default and selected.
            if (mcxData.LanguageList.Count == 0) {
                mcxData.LanguageList.Add(new LanguageElement());
                mcxData.LanguageList[0].Code = "EN";
                mcxData.LanguageList[0].Name = "English";
                mcxData.LanguageList[0].Checked = true;
            }

            for (int i = 0; i < mcxData.MenuList.Count; i++)
                FixLanguageList(mcxData, mcxData.MenuList[i].Description, ref mcxData.MenuList[i].LanguageDescriptionList);

            for (int i = 0; i < mcxData.ParamList.Count; i++)
            {
                FixLanguageList(mcxData, mcxData.ParamList[i].Description, ref mcxData.ParamList[i].LanguageDescriptionList);
                // Per-language text values are kept only in multilanguage mode; otherwise they are
                // dropped.
                if (mcxData.Multilanguages)
                    FixLanguageList(mcxData, mcxData.ParamList[i].TextValues, ref mcxData.ParamList[i].LanguageTextValueList);
                else
                    mcxData.ParamList[i].LanguageTextValueList = null;
            }

            for (int i = 0; i < mcxData.AlarmList.Count; i++)
                FixLanguageList(mcxData, mcxData.AlarmList[i].Description, ref mcxData.AlarmList[i].LanguageDescriptionList);

            for (int i = 0; i < mcxData.GeneralStringsInstance.AppStringList.Count; i++)
                FixLanguageList(mcxData, mcxData.GeneralStringsInstance.AppStringList[i].Name, ref mcxData.GeneralStringsInstance.AppStringList[i].LanguageDescriptionList);

            for (int i = 0; i < mcxData.AnalogInputInstance.AIFunctionList.Count; i++)
                FixLanguageList(mcxData, mcxData.AnalogInputInstance.AIFunctionList[i].FunctionDescription, ref mcxData.AnalogInputInstance.AIFunctionList[i].LanguageDescriptionList);

            for (int i = 0; i < mcxData.AnalogOutputInstance.AOFunctionList.Count; i++)
                FixLanguageList(mcxData, mcxData.AnalogOutputInstance.AOFunctionList[i].FunctionDescription, ref mcxData.AnalogOutputInstance.AOFunctionList[i].LanguageDescriptionList);

            for (int i = 0; i < mcxData.DigitalInputInstance.DIFunctionList.Count; i++)
                FixLanguageList(mcxData, mcxData.DigitalInputInstance.DIFunctionList[i].FunctionDescription, ref mcxData.DigitalInputInstance.DIFunctionList[i].LanguageDescriptionList);

            for (int i = 0; i < mcxData.DigitalOutputInstance.DOFunctionList.Count; i++)
                FixLanguageList(mcxData, mcxData.DigitalOutputInstance.DOFunctionList[i].FunctionDescription, ref mcxData.DigitalOutputInstance.DOFunctionList[i].LanguageDescriptionList);

            if (mcxData.Enums != null)
            {
                for (int i = 0; i < mcxData.Enums.Count; i++)
                {
                    if (mcxData.Enums[i].EnumItems != null)
                    {
                        for (int j = 0; j < mcxData.Enums[i].EnumItems.Count; j++)
                        {
                            FixLanguageList(mcxData, mcxData.Enums[i].EnumItems[j].Description, ref mcxData.Enums[i].EnumItems[j].LanguageDescriptionList);
                        }
                    }
                }
            }

            //reset an out of range selected language
            if (mcxData.SelectedLanguage >= mcxData.LanguageList.Count)
                mcxData.SelectedLanguage = 0;


        }

        /// <summary>
        /// Fix language list to match the respective Language list
        /// </summary>
        /// <param name="mcxData"></param>
        /// <param name="DefaultDescr"></param>
        /// <param name="LanguageDescriptionList"></param>
        internal static void FixLanguageList(MCXShapeData mcxData, string DefaultDescr,  ref List<LanguageDescription> LanguageDescriptionList)
        {
            bool bModified = false;
            // Any difference in count, order or codes, or an out-of-range selection, triggers a
            // rebuild; the loop below compares the remaining case code by code.
            if (LanguageDescriptionList == null || mcxData.SelectedLanguage >= LanguageDescriptionList.Count || LanguageDescriptionList.Count != mcxData.LanguageList.Count ||
                mcxData.SelectedLanguage >= mcxData.LanguageList.Count || LanguageDescriptionList[(int)mcxData.SelectedLanguage].LanguageID != mcxData.LanguageList[(int)mcxData.SelectedLanguage].Code)
                bModified = true;
            else
            {
                for (int j = 0; j < mcxData.LanguageList.Count; j++)
                {
                    if (j >= LanguageDescriptionList.Count || mcxData.LanguageList[j].Code != LanguageDescriptionList[j].LanguageID)
                    {
                        bModified = true;
                        break;
                    }
                }
            }
            if (bModified)
            {
                // The list is rebuilt in LanguageList order; entries whose code is not in
                // LanguageList are dropped. Example: languages EN and DE, selected 0, existing
                // [DE:"x"] gives [EN:DefaultDescr, DE:"x"].
                List<LanguageDescription> lList = new List<LanguageDescription>();

                //Move languages in the order of the LanguageList!
                for (int j = 0; j < mcxData.LanguageList.Count; j++)
                {
                    if (LanguageDescriptionList != null)
                    {
                        for (int i = 0; i < LanguageDescriptionList.Count; i++)
                        {
                            if (LanguageDescriptionList[i].LanguageID == mcxData.LanguageList[j].Code)
                                lList.Add(LanguageDescriptionList[i]);
                        }
                    }
                    // A language with no entry gets a blank one; only the slot of the selected
                    // language receives DefaultDescr.
                    if (lList.Count <= j)
                    {
                        //a blank element is required!
                        LanguageDescription l = new LanguageDescription();
                        l.LanguageID = mcxData.LanguageList[j].Code;
                        if (lList.Count == mcxData.SelectedLanguage) { l.Description = DefaultDescr; }
                        lList.Add(l);
                    }
                }
                //now replace
                LanguageDescriptionList = lList;
            }            
        }
        #endregion
    }
}
