using System;
using System.Collections.Generic;
using MCXShape.Properties;

namespace MCXShape
{
    /// <summary>
    /// Facade over one MCXShapeData instance, filled with the defaults of this application type
    /// when it is built, and adding the menu, alarm and multilingual text helpers.
    /// </summary>
    internal class ShapeInterfaceW : ShapeInterface
    {
        public ShapeInterfaceW(int Code)
        {
            // Any code other than 1782 throws, so this object can only be built by callers that
            // pass that exact value.
            if (Code != 1782)
                throw new Exception("Invalid initializer");

            mcxData = new MCXShapeData();
            mcxData.GatewayData = new GatewayConfig();

            mcxData.MCXExpansion = "NO";

            mcxData.ApplicationTypeE = ConversionTypeEnum.PC550Family;
            mcxData.Multilanguages = true;
            mcxData.MultilanguagesConversionType = 3;
            mcxData.MyKFilesPath = "0:/MyKFiles";
            mcxData.AutoAssignStatusVarAddr = true;
            mcxData.BaseDIIndex = 1000;
            mcxData.BaseDOIndex = 1002;
            mcxData.BaseAIIndex = 1004;
            mcxData.BaseAOIndex = 1020;
            mcxData.BaseAlarmIndex = 1900;
            mcxData.ExportAlarmsAsPackedArray = true;

            mcxData.HideBroadcastColumn = true;
            mcxData.AllowMoreThan255Params = true;
            mcxData.HideAlarmCompressorsColumn = true;
            mcxData.HideAlarmFanPumpCondColumn = true;
            mcxData.HideAlarmFanPumpEvapColumn = true;
            mcxData.HideAlarmHeatersColumn = true;
            
            // The version string is set at the end, once every default above is already in place.
            SetMCXShapeVersion();
        }

        private void SetMCXShapeVersion()
        {
            // The full version packs major, minor and build as major*1000000 + minor*10000 +
            // build, so 1020345 gives "1.02.0345".
            int iVersion = GetMCXShapeFullVersion();
            int iShiftFactor = iVersion / 10000;

            string McxShapeVer = (iShiftFactor / 100).ToString() + "." + (iShiftFactor % 100).ToString("00");
            McxShapeVer += "." + (iVersion % 10000).ToString("0000");
            mcxData.McxShapeVersion = McxShapeVer;
        }

        public MCXShapeData mcxd
        {
            get { return mcxData; }
        }

        public void SetAppName(string value)
        {
            SetAppNameAndAppID(mcxData, value);
        }

        /// <summary>
        /// AppName is always stored. The AppID is derived only from a name of at least 8 characters
        /// that starts with "MC", and only when the device data has no MODEL tag.
        /// </summary>
        internal static void SetAppNameAndAppID(MCXShapeData mcxData, string value)
        {
            mcxData.AppName = value;
            //Automatically assign the AppID if not already specified
            if (value != null && value.Length >= 8 && value.StartsWith("MC"))
            {
                string model = EDFUtils.GetEDFDeviceSpecificTag(mcxData, "MODEL", null);
                if (model == null)
                {
                    int iID = 99;
                    // Characters 3 and 4 of the name give the ID. "MC550012" gives AppID "55". If
                    // those two characters are not a number, AppID keeps its previous value.
                    if (int.TryParse(value.Substring(2, 2), out iID))
                        mcxData.AppID = iID.ToString();
                }
            }
        }

        public void SetAppDescr(string value)
        {
            mcxData.AppDescription = value;
        }

        public void SetAppVersion(int Ver)
        {
            mcxData.AppVersion = UsefulFunctions.FormatIntWithDecimal(Ver, 2);
        }

        /// <summary>
        /// Category values are single bits (1, 2, 4 ... 256). A value that mixes bits, or any value
        /// not listed, leaves AppFamilyName empty, although the EDF tags are still written.
        /// </summary>
        public static void SetAppCategory(MCXShapeData mcxData, int Cat, int SubCat)
        {
            EDFUtils.SetEDFDeviceSpecificTag(mcxData, "CATEGORY", Cat.ToString());
            EDFUtils.SetEDFDeviceSpecificTag(mcxData, "SUBCATEGORY", SubCat.ToString());

            mcxData.AppFamilyName = "";
            if (Cat == 1) mcxData.AppFamilyName = "Case Controller";
            else if (Cat == 2) mcxData.AppFamilyName = "Pack Controller";
            else if (Cat == 4) mcxData.AppFamilyName = "Display";
            else if (Cat == 8) mcxData.AppFamilyName = "HVAC";
            else if (Cat == 16) mcxData.AppFamilyName = "Meter";
            else if (Cat == 32) mcxData.AppFamilyName = "Drive";
            else if (Cat == 64) mcxData.AppFamilyName = "Fan Controller";
            else if (Cat == 128) mcxData.AppFamilyName = "Light Controller";
            else if (Cat == 256) mcxData.AppFamilyName = "Leak Detector";
            else mcxData.AppFamilyName = "";
        }

        public bool SaveFile(string cFile)  // throws exceptions
        {
            //update the version in case the shape is modified after this object is created.
            SetMCXShapeVersion();

            return frmOne.SaveProjectFile(mcxData, cFile);
        }

        public void AddAlarm(Alarm a)
        {
            // The language list is normalised before the alarm is added to the list.
            ConvertFromOlderFormat.FixLanguageList(mcxData, a.Description, ref a.LanguageDescriptionList);   //from 2.9 it's necessary to do this before adding (or something similar)
            if (string.IsNullOrEmpty(a.VariableName))
                a.VariableName = "Alarm_" + (mcxData.AlarmList.Count + 1);
            mcxData.AlarmList.Add(a);
        }

        public bool SetMLDescr(string cLangCode, string cText, ref List<LanguageDescription> MLText)
        {
            return SetMLDescr(mcxData, cLangCode, cText, ref MLText);
        }

        public string GetMLDescr(string cLangCode, string cDefaultText, List<LanguageDescription> MLText)
        {
            return GetMLDescr(mcxData, cLangCode, cDefaultText, MLText, true);
        }

        /// <summary>
        /// Lookup order: the requested language, then the default text, then the first translation
        /// when there is no default text. An empty code means the first project language. Either
        /// the full code or the ISO code is accepted.
        /// </summary>
        public static string GetMLDescr(MCXShapeData mcxData, string cLangCode, string cDefaultText, List<LanguageDescription> MLText, bool UseDefaultTranslation = true)
        {
            if (string.IsNullOrEmpty(cLangCode) && mcxData.LanguageList.Count > 0) cLangCode = mcxData.LanguageList[0].Code;
            //support code as full 5 characters or repeated letter (en_GBen_GB"
            int iLang = mcxData.LanguageList.FindIndex(delegate(LanguageElement e) { return cLangCode == e.ISOLanguageCode || cLangCode == e.Code; });
            if (iLang >= 0) cLangCode = mcxData.LanguageList[iLang].Code;
            int iDesc = -1;
            if (MLText != null) iDesc = MLText.FindIndex(delegate(LanguageDescription e) { return e.LanguageID == cLangCode; });
            else
            {
                if (UseDefaultTranslation)
                    return cDefaultText;
                else
                    return "";
            }
            // A stored "#" counts as no translation, the same as null or empty.
            if (iDesc >= 0 && !string.IsNullOrEmpty(MLText[iDesc].Description) && MLText[iDesc].Description != "#")
                return MLText[iDesc].Description;
            else
            {
                if (UseDefaultTranslation)
                    if (string.IsNullOrEmpty(cDefaultText) && MLText.Count >= 1)
                        return MLText[0].Description;   //first translation
                    else
                        return cDefaultText;
                else
                    return "";
            }

        }

        /// <summary>
        /// Returns false when the project has no language list or the language is unknown. When
        /// MLText is null or empty, it is replaced by a new list with one slot per project
        /// language, so the caller's ref argument now points to that new list. When a non-empty
        /// MLText lacks the language, it is rebuilt in LanguageList order with its translations.
        /// </summary>
        public static bool SetMLDescr(MCXShapeData mcxData, string cLangCode, string cText, ref List<LanguageDescription> MLText)
        {
            if (mcxData.LanguageList == null)
                return false;

            if (string.IsNullOrEmpty(cLangCode) && mcxData.LanguageList.Count > 0) cLangCode = mcxData.LanguageList[0].Code;
            int iLang = mcxData.LanguageList.FindIndex(delegate(LanguageElement e) { return e.Code == cLangCode || cLangCode == e.ISOLanguageCode; });

            if (iLang < 0) return false;

            cLangCode = mcxData.LanguageList[iLang].Code;



            int iDesc = -1;
            if (MLText != null) iDesc = MLText.FindIndex(delegate(LanguageDescription e) { return e.LanguageID == cLangCode; });
            if (iDesc < 0 && MLText != null && MLText.Count > 0)
            {
                // Rebuilt in LanguageList order, keeping the existing translations, so the
                // language index is the slot index.
                ConvertFromOlderFormat.FixLanguageList(mcxData, null, ref MLText);
                iDesc = iLang;
            }
            else if (iDesc < 0)
            {
                MLText = new List<LanguageDescription>();
                for (int i = 0; i < mcxData.LanguageList.Count; i++)
                    MLText.Add(new LanguageDescription { LanguageID = mcxData.LanguageList[i].Code, });

                // The new list follows LanguageList order, so the language index is also the slot
                // index.
                iDesc = iLang;
            }

			// An empty text is stored as null so that lookups fall back to the default.
			if (string.IsNullOrEmpty(cText)) MLText[iDesc].Description = null;
            else MLText[iDesc].Description = cText;
            
            return true;
        }

        /// <summary>
        /// Works on MLText alone, with no project language list and no ISO-code matching. Null or
        /// empty MLText always returns cDefaultText.
        /// </summary>
        public static string GetMLDescr2(string cLangCode, string cDefaultText, List<LanguageDescription> MLText, bool UseDefaultTranslation = true)
        {
            int iDesc = -1;
            if (MLText != null && MLText.Count >= 1)
                iDesc = MLText.FindIndex(delegate(LanguageDescription e) { return e.LanguageID == cLangCode; });
            else
                return cDefaultText;

            if (iDesc < 0 || string.IsNullOrEmpty(MLText[iDesc].Description))
            {
                //if UseDefaultTranslation is false and the language doesn't exist, then it will return null
                //if UseDefaultTranslation is false and the language exist but the text is empty, then it will return null (unless it's the default language)
                //if UseDefaultTranslation is true and the language doesn't exist, then it will return the default text, or the first text element if there is no default text
                //if UseDefaultTranslation is true and the language exist but the text is empty, then it will return the default text, or the first text element if there is no default text
                if (iDesc == 0 | UseDefaultTranslation)  //if it's the default language or the UseDefaultTranslation parameter is set to true
                    if (string.IsNullOrEmpty(cDefaultText))
                        return MLText[0].Description;
                    else
                        return cDefaultText;
                else
                    return null;    
            }
            else
                return MLText[iDesc].Description;
        }

        /// <summary>
        /// Does nothing when MLText is null, empty or lacks the language, so it never adds entries.
        /// </summary>
        public static void SetMLDescr2(string cLangCode, string cText, List<LanguageDescription> MLText)
        {
            int iDesc = -1;
            if (MLText != null && MLText.Count >= 1)
                iDesc = MLText.FindIndex(delegate(LanguageDescription e) { return e.LanguageID == cLangCode; });
            else
                return;
            if (iDesc >= 0)
            {
                MLText[iDesc].Description = cText;
            }
        }

        /// <summary>
        /// With no parent, the item goes under the first menu. If the list is empty, a root menu
        /// with ID 1 is created first. Always returns true.
        /// </summary>
        public bool AddMenu(MenuElement mMenu, MenuElement Parent = null)
        {
            if (Parent == null)
            {
                if (mcxData.MenuList.Count < 1)
                {
                    MenuElement mRoot = new MenuElement();
                    mRoot.MenuID = 1;
                    mRoot.Description = "Main Menu";
                    mRoot.Label = "---";
                    mRoot.Enabled = true;
                    mRoot.VariableName = "Menu_RootMenu";
                    frmOne.AddMenu(mcxData, mRoot, 0);
                }
                Parent = mcxData.MenuList[0];
            }

            frmOne.AddMenu(mcxData, mMenu, Parent.MenuID);

            return true;
        }

    }
}
