/*
 * Provides static helpers for EDF output. They convert between numeric unit codes and unit text,
 * read and write named tags kept in two lists on a shape's gateway data, load tag definitions from
 * XML (a file or embedded resources) and look them up by name, and clean description text. Tag
 * reads search the device-specific list before the XML list, so a name present in both resolves to
 * the device-specific entry. The static tag lists and the AllowAnyCharInEDF flag are shared by
 * every caller, so changing them changes behaviour everywhere.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using LandeTec;
using MCXShape.Properties;

namespace MCXShape
{
    public class EDFUtils
    {
        /// <summary>
        /// Whitelist consulted by GetValidDescr only when AllowAnyCharInEDF is false. Matching is
        /// exact per character, so a letter such as 'é' is not allowed.
        /// </summary>
        public const string AllowedCharsInDescr = " .+-*'?^_@#°$%&/()<>[]{}=!\":0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
        /// <summary>
        /// When true (the default), GetValidDescr replaces only commas and pipes. When false, every
        /// character outside AllowedCharsInDescr becomes an underscore.
        /// </summary>
        public static bool AllowAnyCharInEDF = true;
        /// <summary>
        /// Replaced by LoadOpenXmlTagList and searched second by GetTagDefinition.
        /// </summary>
        public static TOpenXmlTagList OpenXmlTagList = new TOpenXmlTagList();
        /// <summary>
        /// Searched first by GetTagDefinition. An empty Tags list here triggers a load of both
        /// lists.
        /// </summary>
        public static TOpenXmlTagList PredefinedEDFTagList = new TOpenXmlTagList();

        /// <summary>
        /// One unit row: label, numeric EDF code, display text, and an alternate MCX spelling that
        /// is empty where none exists.
        /// </summary>
        private class TUnitData
        {
            public string Label;
            public int Val;
            public string ValDesc;
            public string ValDescMCX;
            public TUnitData(string cLabel, int iVal, string cDescr, string cMCXDescr)
            {
                Label = cLabel;
                Val = iVal;
                ValDesc = cDescr;
                ValDescMCX = cMCXDescr;
            }
        }

        /// <summary>
        /// Lookups scan in array order and return the first match, and codes are not sorted here
        /// (16 precedes 15). UNITS_DEGCD and UNITS_DEGFD both display "K", so GetUnitEDFIndex("K")
        /// yields 16.
        /// </summary>
        private static TUnitData[] UnitDataArray = new TUnitData[] {
            new TUnitData("UNITS_BLANK", 0, "", ""),
            new TUnitData("UNITS_PSI", 1, "psi", "Psi"),
            new TUnitData("UNITS_BAR", 2, "bar", "Bar"),
            new TUnitData("UNITS_DEGF", 3, "°F", ""),
            new TUnitData("UNITS_DEGC", 4, "°C", "°C"),
            new TUnitData("UNITS_PERCENT", 5, "%", "%"),
            new TUnitData("UNITS_PPM", 6, "ppm", ""),
            new TUnitData("UNITS_V", 7, "V", "v"),
            new TUnitData("UNITS_AMP", 8, "A", "amp"),
            new TUnitData("UNITS_KW", 9, "kW", "kW"),
            new TUnitData("UNITS_KWH", 10, "kWh", "KWh"),
            new TUnitData("UNITS_HZ", 11, "Hz", "hz"),
            new TUnitData("UNITS_GPM", 12, "gpm", ""),
            new TUnitData("UNITS_FPS", 13, "fps", ""),
            new TUnitData("UNITS_PH", 14, "ph", ""),
            new TUnitData("UNITS_DEGCD", 16, "K", "K"),
            new TUnitData("UNITS_DEGFD", 15, "K", ""),
            new TUnitData("UNITS_MIN", 17, "min", "minutes"),
            new TUnitData("UNITS_HR", 18, "h", "hr"),
            new TUnitData("UNITS_SEC", 19, "s", "sec"),
            new TUnitData("UNITS_FC", 20, "fc", ""),
            new TUnitData("UNITS_LPM", 21, "lpm", ""),
            new TUnitData("UNITS_LPS", 22, "lps", ""),
            new TUnitData("UNITS_HP", 23, "hp", ""),
            new TUnitData("UNITS_RPM", 24, "rpm", ""),
            new TUnitData("UNITS_LX", 25, "lux", ""),
        };
        /// <summary>
        /// Linear scan by code. An unknown code such as 99 returns "", the same text as code 0.
        /// </summary>
        public static string GetUnitTextFromEDFIndex(int u)
        {
            for (int i = 0; i < UnitDataArray.Length; i++)
            {
                if (UnitDataArray[i].Val == u)
                    return UnitDataArray[i].ValDesc;
            }
            return "";
        }
        /// <summary>
        /// Only "seconds" and "Hours" are normalized case-insensitively. The table comparison
        /// itself is case-sensitive, so "Seconds" gives "s" and then 19, "hr" matches the MCX
        /// column for 18, but "PSI" matches neither "psi" nor "Psi" and yields 0. An unknown unit
        /// and an empty one both return 0.
        /// </summary>
        public static int GetUnitEDFIndex(string cEngUnit)
        {
            if (string.IsNullOrEmpty(cEngUnit))
                return 0;
            if (string.Compare(cEngUnit, "seconds", true) == 0)
                cEngUnit = "s";
            else if (string.Compare(cEngUnit, "Hours", true) == 0)
                cEngUnit = "h";
            for (int i = 0; i < UnitDataArray.Length; i++)
            {
                if (cEngUnit == UnitDataArray[i].ValDescMCX || cEngUnit == UnitDataArray[i].ValDesc)
                    return UnitDataArray[i].Val;
            }
            return 0;
        }
        /// <summary>
        /// Returns the VarList of the tag found by GetAnyEDFTag, falling back to cDefault only when
        /// no tag with that name exists.
        /// </summary>
        public static string GetEDFDeviceSpecificTag(MCXShapeData mcxdata, string cTagName, string cDefault = "")
        {
            EDFTagListItem item2 = GetAnyEDFTag(mcxdata, cTagName);
            if (item2 != null)
                return item2.VarList;
            return cDefault;
        }
        /// <summary>
        /// Exact, case-sensitive name match. mcxData must be non-null, while a null GatewayData or
        /// a null list is simply skipped.
        /// </summary>
        public static EDFTagListItem GetAnyEDFTag(MCXShapeData mcxData, string cTagName)
        {
            if (mcxData.GatewayData != null && mcxData.GatewayData.EDFDeviceSpecificTagList != null)
            {
                for (int i = 0; i < mcxData.GatewayData.EDFDeviceSpecificTagList.Count; i++)
                {
                    if (mcxData.GatewayData.EDFDeviceSpecificTagList[i].TagName == cTagName)
                        return mcxData.GatewayData.EDFDeviceSpecificTagList[i];
                }
            }

            if (mcxData.GatewayData != null && mcxData.GatewayData.EDFXMLTagList != null)
            {
                for (int i = 0; i < mcxData.GatewayData.EDFXMLTagList.Count; i++)
                {
                    if (mcxData.GatewayData.EDFXMLTagList[i].TagName == cTagName)
                        return mcxData.GatewayData.EDFXMLTagList[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Null cValue removes the first entry with that name. Any other value updates that entry
        /// or appends a new one. Unlike GetAnyEDFTag, this requires GatewayData and its list to be
        /// non-null. Only the first match is touched, so later duplicates stay.
        /// </summary>
        public static void SetEDFDeviceSpecificTag(MCXShapeData mcxdata, string cTagName, string cValue)
        {
            List<EDFTagListItem> tagList = mcxdata.GatewayData.EDFDeviceSpecificTagList;
            EDFTagListItem foundItem = null;
            for (int i = 0; i < tagList.Count; i++)
            {
                if (tagList[i].TagName == cTagName)
                {
                    foundItem = tagList[i];
                    break;
                }
            }
            if (cValue == null)
            {
                if (foundItem != null)
                    tagList.Remove(foundItem);
            }
            else
            {
                if (foundItem == null)
                {
                    foundItem = new EDFTagListItem();
                    foundItem.TagName = cTagName;
                    tagList.Add(foundItem);
                }
                foundItem.VarList = cValue;
            }
        }

        /// <summary>
        /// Same find, remove or upsert pattern on the XML list. AlternateDescr is also written, and
        /// it overwrites the previous value on an existing entry.
        /// </summary>
        public static void SetEDFXmlTag(MCXShapeData mcxdata, string cTagName, string cValue, string cAlternateDescr)
        {
            List<EDFTagListItem> tagList = mcxdata.GatewayData.EDFXMLTagList;
            EDFTagListItem foundItem = null;
            for (int i = 0; i < tagList.Count; i++)
            {
                if (tagList[i].TagName == cTagName)
                {
                    foundItem = tagList[i];
                    break;
                }
            }
            if (cValue == null)
            {
                if (foundItem != null)
                    tagList.Remove(foundItem);
            }
            else
            {
                if (foundItem == null)
                {
                    foundItem = new EDFTagListItem();
                    foundItem.TagName = cTagName;
                    foundItem.AlternateDescr = cAlternateDescr;
                    tagList.Add(foundItem);
                }                               
                foundItem.VarList = cValue;
                foundItem.AlternateDescr = cAlternateDescr;
            }
        }

        /// <summary>
        /// With a file name, OpenXmlTagList is read from that file, otherwise from the embedded
        /// resource. PredefinedEDFTagList is reloaded from its resource in both cases.
        /// </summary>
        public static void LoadOpenXmlTagList(String cFileName = null)
        {
            if (cFileName != null)
                OpenXmlTagList = Utils.LoadXMLParams<TOpenXmlTagList>(cFileName);
            else 
            {
                StringReader reader = new StringReader(MCXShape.Properties.Resources.OpenXmlTagList);
                OpenXmlTagList = (TOpenXmlTagList)Utils.LoadXMLParams(reader, new TOpenXmlTagList());
            }
            StringReader reader2 = new StringReader(MCXShape.Properties.Resources.PredefinedEDFTagList);
            PredefinedEDFTagList = (TOpenXmlTagList)Utils.LoadXMLParams(reader2, new TOpenXmlTagList());
        }
        /// <summary>
        /// Requires PredefinedEDFTagList.Tags to be non-null. Names compare case-insensitively, and
        /// a predefined definition wins over an open-list one with the same name. Returns null when
        /// neither list has the tag.
        /// </summary>
        public static TOpenXmlTagItem GetTagDefinition(string cTag)
        {
            if (PredefinedEDFTagList.Tags.Count <= 0)
                LoadOpenXmlTagList();

            foreach (var item in PredefinedEDFTagList.Tags)
            {
                if (String.Compare(item.TagName, cTag, true) == 0)
                {
                    return item;
                }
            }
            foreach (var item in OpenXmlTagList.Tags)
            {
                if (String.Compare(item.TagName, cTag, true) == 0)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// In restricted mode, characters are replaced by index, so the length is unchanged.
        /// Truncation to MaxLen happens afterwards: "abcdef" with MaxLen 3 gives "abc".
        /// </summary>
        public static string GetValidDescr(string cDescr, int MaxLen = 100000)
        {
            StringBuilder s = new StringBuilder(cDescr);
            if (!AllowAnyCharInEDF)
            {
                // Example: "a;b" becomes "a_b" because ';' is not in the whitelist.
                for (int i = 0; i < cDescr.Length; i++)
                {
                    bool found = false;
                    for (int k = 0; k < AllowedCharsInDescr.Length; k++)
                    {
                        if (cDescr[i] == AllowedCharsInDescr[k])
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        s[i] = '_';
                    }
                }
            }
            else
            {
                // Example: "a,b|c" becomes "a_b_c".
                s = s.Replace(",", "_").Replace("|", "_");
            }

            if (s.Length > MaxLen)
                return s.ToString().Substring(0, MaxLen);
            else
                return s.ToString();
        }
        /// <summary>
        /// Wrapping the tag in ';' on both sides matches only whole entries, so "0301_PACK_SUCT"
        /// does not match "0301_PACK_SUCT_PRESS". The test is case-sensitive, and an empty tag
        /// gives ";;", which is absent, so it returns false.
        /// </summary>
        public static bool IsSingleToMultipleSpecialTag(string cTag)
        {
            string cTagList = ";0300_PACK_PO_OPTIMIZATION;0301_PACK_SUCT_PRESS;0302_PACK_SUCT_TARGET;0304_PACK_SUCTION_STATUS;0306_PACK_CAP_COMP;0308_PACK_COMP_SETPOINT;0312_PACK_INJ_ON_OUTPUT;0303_PACK_DISH_PRESS;0307_PACK_CAP_COND;0309_PACK_COND_SETPOINT;0310_PACK_DISH_TARGET;";
            if (cTagList.Contains(";" + cTag + ";"))    
                return true;
            return false;
        }
        /// <summary>
        /// All entries are lowercase, so any comparison against this list has to use lowercase or
        /// case-insensitive text.
        /// </summary>
        public static string[] NormalizedDeviceTypeList = new string [] {"device", "suctiongroup", "compressor", "gascooler", "hpcontrol",
            "receiver", "hottapwater", "heatreclaim", "condenser", "fan", "case", "thermostat", "pressostat", 
            "voltageinput", "alarminput", "group", "itsuction"};
    }
}
