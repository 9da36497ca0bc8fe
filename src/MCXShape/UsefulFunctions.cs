/*
 * Shared helpers for the configuration data: file and directory checks, number parsing and
 * fixed-decimal formatting, and rule checks that decide whether menus, I/O functions and items
 * apply to the current device data. IsValidForDependence and IsItemVisible both evaluate an
 * expression with TVisibilityEval over the same MCXShapeData. IsMenuVisible chains these checks up
 * the menu parent chain, and the GetValidFunctionListFor methods apply both to each I/O function.
 * Board-type checks read the BOARD_TYPE tag, and IsItemVisible treats everything as visible on an
 * AK2 board. All methods are static and keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using dvmcc;
using System.Windows.Forms;
using LandeTec;

namespace MCXShape
{
    public class UsefulFunctions
    {
        /// <summary>
        /// returns true if the file exists
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static bool FileExist(string filepath)
        {
            // FileInfo.Exists is false for a directory path or an inaccessible file, so this
            // answers only for files.
            System.IO.FileInfo fInfo = new System.IO.FileInfo(filepath);
            return fInfo.Exists;
        }

        /// <summary>
        /// Remove directory
        /// </summary>
        /// <param name="dirpath">full path of directory</param>
        /// <param name="recursive">true for recursive removing</param>
        public static void RemoveDirectory(string dirpath, bool recursive)
        {
            if (recursive) Utils.RemoveDirectory(dirpath);
            else
            {
                // Delete(false) throws an IOException when the directory still holds entries; a
                // missing directory is skipped without error.
                System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(dirpath);
                if (dirInfo.Exists) dirInfo.Delete(recursive);
            }
        }

        /// <summary>
        /// Treats the dependence as a single define name. Null or empty passes, an existing define
        /// passes only when it is Enabled, and an unknown name fails.
        /// </summary>
        public static bool IsValidForDependenceOLD(List<DefineElement> DefineList, string dependence)
        {
            bool isValide = true;

            if (dependence == null) dependence = string.Empty;

            if (dependence != string.Empty)
            {
                int idxTempDefine = DefineList.FindIndex(delegate(DefineElement item)
                { return item.Name == dependence; }
                );
                if (idxTempDefine >= 0)
                {
                    if (!DefineList[idxTempDefine].Enabled) isValide = false;
                }
                else
                {
                    isValide = false;
                }
            }

            return isValide;
        }

        public static bool IsValidForDependence_v0(MCXShapeData mcxData, string dependence)
        {
            List<DefineElement> DefineList = mcxData.DefineList;
            bool isValide = true;
            bool bInvertedValue = false;

            if (dependence == null) dependence = string.Empty;
            dependence = dependence.Trim();

            if (dependence != string.Empty)
            {
                // A leading "!" inverts the test, so "!X" passes only when define X exists and is
                // disabled. The rest is not trimmed again, so "! X" looks up " X".
                if (dependence.Substring(0, 1) == "!")
                {
                    dependence = dependence.Substring(1);
                    bInvertedValue = true;
                }
                int idxTempDefine = DefineList.FindIndex(delegate(DefineElement item)
                { return item.Name == dependence; }
                );
                if (idxTempDefine >= 0)
                {
                    if (!bInvertedValue && !DefineList[idxTempDefine].Enabled) isValide = false;
                    else if (bInvertedValue && DefineList[idxTempDefine].Enabled) isValide = false;
                }
                else
                {
                    // An unknown name fails whether or not it was inverted.
                    isValide = false;
                }
            }

            return isValide;
        }

        public static bool IsValidForDependence(MCXShapeData mcxData, string dependence)
        {
            // A null, empty or all-blank rule imposes no condition.
            if (string.IsNullOrEmpty(dependence) || dependence.Trim() == "") return true;

            TVisibilityEval Eval = new TVisibilityEval(mcxData);
            object o = Eval.EvaluateExpr(dependence);
            // A zero result fails the dependence, and so does any recorded parse error, even when
            // the value is nonzero.
            if (TExprEval.GetInt(o) == 0) return false;
            if (Eval.ParseErrors.Count > 0) return false;

            return true;
        }

        /// <summary>
        /// Collapses every run of spaces to one by repeating the replace until the length stops
        /// changing, since each pass only halves a run. Example: four spaces become two, then one,
        /// and a third pass changes nothing and ends the loop. Only the space character is handled,
        /// and sInput must not be null.
        /// </summary>
        public static string TrimMultipleBlankCharacters(string sInput)
        {
            string sLoop = sInput;
            int LenBeforeRepl = sLoop.Length;
            int LenAfterRepl = LenBeforeRepl;
            do
            {
                sLoop = sLoop.Replace("  ", " ");
                LenBeforeRepl = sLoop.Length;
                if (LenBeforeRepl == LenAfterRepl) break;
                LenAfterRepl = LenBeforeRepl;
            } while (true);

            return sLoop;
        }

        /// <summary>
        /// Accepts any character with a code from 0 to 255, so Latin-1 letters pass as well. sInput
        /// must not be null.
        /// </summary>
        public static bool IsValidASCIIString(string sInput)
        {
            bool bRetVal = true;

            for (int i = 0; i < sInput.Length; i++)
            {
                if (sInput[i] < 0 || sInput[i] > 255)
                {
                    bRetVal = false;
                    break;
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Reads a displayed decimal as its scaled integer by dropping every comma and dot: "12.34"
        /// gives 1234 and "1,234.5" gives 12345. Null or empty input yields 0. So does text that
        /// still fails int parsing, including values beyond int range.
        /// </summary>
        public static int ParseIntWithDecimal(string s)
        {
            if (string.IsNullOrEmpty(s)) return 0;
            int d = 0;
            s = s.Replace(",", "");
            s = s.Replace(".", "");
            if (!int.TryParse(s, out d)) d = 0;

            return d;
        }

        /// <summary>
        /// format internal value in double with decimal at the position required by the argument decimals
        /// </summary>
        /// <param name="s">internal value as string</param>
        /// <param name="decimals"></param>
        /// <returns></returns>
        public static string FormatIntWithDecimal(string s, int decimals)
        {
            double d;
            if (string.IsNullOrEmpty(s)) d = 0;
            else
            {
                // Commas become dots so either separator is accepted. After this step a thousands
                // separator, as in "1,234.5", makes the parse fail and gives 0.
                s = s.Replace(",", ".");
                if (!Double.TryParse(s, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out d)) d = 0;
            }

            // Scales the value to the internal integer before formatting. Math.Round rounds halves
            // to even, so "1.25" with one decimal becomes 12 and prints as "1.2".
            return FormatIntWithDecimal((int)Math.Round(d * Math.Pow(10, decimals)), decimals);
        }


        /// <summary>
        /// format internal value in integer with decimal at the position required by the argument decimals
        /// </summary>
        /// <param name="v"></param>
        /// <param name="decimals"></param>
        /// <returns></returns>
        public static string FormatIntWithDecimal(int v, int decimals)
        {
            // Example: v 1234 with 2 decimals gives 12.34, and the format "0.00" prints "12.34". v
            // 5 with 3 decimals prints "0.005".
            double d = v / Math.Pow(10, decimals);

            string s = "";
            s = s.PadRight(decimals, '0');
            // The padded zeros always show exactly decimals digits after the invariant dot. Zero
            // or negative decimals print a whole number with no separator.
            if (decimals > 0) return d.ToString("0." + s, System.Globalization.CultureInfo.InvariantCulture);
            else return d.ToString("0");
        }

        internal static void Test_FormatIntWithDecimal()
        {
        }

        public static bool IsItemVisible(MCXShapeData mcxData, string VisibilityRule)
        {
            if (string.IsNullOrEmpty(VisibilityRule) || VisibilityRule.Trim() == "") return true;
            // On an AK2 board every item is visible, whatever its rule.
            if (isAK2Device(mcxData)) return true;
            TVisibilityEval Eval = new TVisibilityEval(mcxData);
            bool visible = true;
            object o = Eval.EvaluateExpr(VisibilityRule);
            // Unlike IsValidForDependence, this does not check parse errors; only a zero result
            // hides the item.
            if (TExprEval.GetInt(o) == 0) visible = false;

            return visible;
        }

        /// <summary>
        /// Finds the menu by ID and requires three things to pass: its dependence, its own
        /// visibility rule and, recursively, the same checks on every ancestor. An ID with no
        /// matching menu counts as visible, which also ends the recursion at a missing parent.
        /// </summary>
        public static bool IsMenuVisible(MCXShapeData mcxData, int MenuID)
        {
            MenuElement M = mcxData.MenuList.Find(delegate(MenuElement m) { return m.MenuID == MenuID; });
            bool isVisible = true;

            if (M != null)
            {
                if (isVisible) isVisible = IsValidForDependence(mcxData, M.Dependence);
                if (isVisible) isVisible = IsItemVisible(mcxData, M.Visibility);
                // A ParentID of 0 or less marks a top-level menu, so the climb stops there.
                if (isVisible && M.ParentID > 0) isVisible = IsMenuVisible(mcxData, M.ParentID);
            }

            return isVisible;
        }

        /// <summary>
        /// True when any menu names m as its parent.
        /// </summary>
        public static bool MenuHaveSubMenu(MCXShapeData mcxData, MenuElement m)
        {
            foreach (MenuElement me in mcxData.MenuList)
            {
                if (me.ParentID == m.MenuID) return true;
            }
            return false;
        }

        public static bool MenuHaveVariables(MCXShapeData mcxData, MenuElement m)
        {
            return MenuHaveVariables(mcxData, m.MenuID);
        }

        /// <summary>
        /// True when any parameter has this menu as its parent.
        /// </summary>
        public static bool MenuHaveVariables(MCXShapeData mcxData, int MenuID)
        {
            foreach (Parameter p in mcxData.ParamList)
            {
                if (p.ParentID == MenuID) return true;
            }
            return false;
        }

        public static List<IOFunction> GetValidFunctionListForAI(MCXShapeData mcxData)
        {
            return GetValidFunctionListForIO(mcxData, mcxData.AnalogInputInstance.AIFunctionList);
        }
        public static List<IOFunction> GetValidFunctionListForAO(MCXShapeData mcxData)
        {
            return GetValidFunctionListForIO(mcxData, mcxData.AnalogOutputInstance.AOFunctionList);
        }
        public static List<IOFunction> GetValidFunctionListForDI(MCXShapeData mcxData)
        {
            return GetValidFunctionListForIO(mcxData, mcxData.DigitalInputInstance.DIFunctionList);
        }
        public static List<IOFunction> GetValidFunctionListForDO(MCXShapeData mcxData)
        {
            return GetValidFunctionListForIO(mcxData, mcxData.DigitalOutputInstance.DOFunctionList);
        }

        /// <summary>
        /// Builds a new list, in source order, of the functions that pass both the dependence check
        /// and the visibility rule.
        /// </summary>
        private static List<IOFunction> GetValidFunctionListForIO(MCXShapeData mcxData, List<IOFunction> src)
        {
            List<IOFunction> ioFuncs = new List<IOFunction>();
            foreach (IOFunction f in src)
            {
                if (UsefulFunctions.IsValidForDependence(mcxData, f.Dependence) && UsefulFunctions.IsItemVisible(mcxData, f.Visibility))
                    ioFuncs.Add(f);
            }
            return ioFuncs;
        }

        /// <summary>
        /// Get a list of valid IOTypes for given IO pin
        /// </summary>
        /// <param name="mcxData"></param>
        /// <param name="Device"></param>
        /// <param name="IOCategory"></param>
        /// <param name="IOPin"></param>
        /// <returns></returns>
        public static List<IOType> GetValidIOTypeForIO(MCXShapeData mcxData, DeviceSettings Device, IOCategoryEnum IOCategory, int IOPin)
        {
            List<IOType> Ret = null;
            switch (IOCategory)
            {
                case IOCategoryEnum.AI:
                    Ret = mcxData.AvailableAITypeList;
                    break;
                case IOCategoryEnum.AO:
                    Ret = mcxData.AvailableAOTypeList;
                    break;
                case IOCategoryEnum.DI:
                    Ret = mcxData.AvailableDITypeList;
                    break;
                case IOCategoryEnum.DO:
                    Ret = mcxData.AvailableDOTypeList;
                    break;
            }
            // When IOPin is 0 or less, or Device is null, the category's list from mcxData is
            // returned unfiltered. Otherwise only the types the device reports as supported on
            // that pin are kept, in list order.
            if (IOPin > 0 && Device != null)
            {
                List<IOType> RetList = new List<IOType>();
                foreach (IOType Type in Ret)
                {
                    if (Device.IsIOTypeSupported(IOCategory, IOPin, Type)) RetList.Add(Type);
                }
                return RetList;
            }
            else return Ret;
        }

        /// <summary>
        /// Picks the list the same way as the DeviceSettings overload, with three differences. A
        /// null mcxData gives an empty list, a category with no list gives null, and support is
        /// checked by each type's BiosTypeID.
        /// </summary>
        public static List<IOType> GetValidIOTypeForIO(MCXShapeData mcxData, TMCXDevicesInfo.TDeviceInfo Device, IOCategoryEnum IOCategory, int IOPin)
        {
            if (mcxData == null) return new List<IOType>();
            List<IOType> Ret = null;
            switch (IOCategory)
            {
                case IOCategoryEnum.AI:
                    Ret = mcxData.AvailableAITypeList;
                    break;
                case IOCategoryEnum.AO:
                    Ret = mcxData.AvailableAOTypeList;
                    break;
                case IOCategoryEnum.DI:
                    Ret = mcxData.AvailableDITypeList;
                    break;
                case IOCategoryEnum.DO:
                    Ret = mcxData.AvailableDOTypeList;
                    break;
            }
            if (IOPin > 0 && Device != null && Ret != null)
            {
                List<IOType> RetList = new List<IOType>();
                foreach (IOType Type in Ret)
                {
                    if (Device.IsIOTypeSupported(IOCategory, IOPin, Type.BiosTypeID)) RetList.Add(Type);
                }
                return RetList;
            }
            else return Ret;
        }

        /// <summary>
        /// Finds which configured pin carries the function by matching each config's VariableName
        /// to vio.FunctionDefine. It searches DI, then DO, AI and AO, and the first match wins.
        /// With no match it returns false, with Pin 0 and IOCat DI only to satisfy the out
        /// parameters.
        /// </summary>
        public static bool GetPin4VIO(MCXShapeData mcxData, IOFunction vio, out int Pin, out IOCategoryEnum IOCat)
        {
            //DI
            foreach (DigitalIOConfig dioc in mcxData.DigitalInputInstance.DIConfigList)
            {
                if (dioc.VariableName == vio.FunctionDefine)
                {
                    IOCat = IOCategoryEnum.DI;
                    Pin = dioc.Index;
                    return true;
                }
            }
            //DO
            foreach (DigitalIOConfig doc in mcxData.DigitalOutputInstance.DOConfigList)
            {
                if (doc.VariableName == vio.FunctionDefine)
                {
                    IOCat = IOCategoryEnum.DO;
                    Pin = doc.Index;
                    return true;
                }
            }
            //AI
            foreach (AnalogInputConfig doc in mcxData.AnalogInputInstance.AIConfigList)
            {
                if (doc.VariableName == vio.FunctionDefine)
                {
                    IOCat = IOCategoryEnum.AI;
                    Pin = doc.Index;
                    return true;
                }
            }
            //AO
            foreach (AnalogOutputConfig aoc in mcxData.AnalogOutputInstance.AOConfigList)
            {
                if (aoc.VariableName == vio.FunctionDefine)
                {
                    IOCat = IOCategoryEnum.AO;
                    Pin = aoc.Index;
                    return true;
                }
            }
            IOCat = IOCategoryEnum.DI;
            Pin = 0;
            return false;
        }

        /// <summary>
        /// Turns either a named enum or literal "value=name;value=name" text into items. If
        /// enumItem matches an enum's Name, that enum's items are first rebuilt into this text and
        /// enumNameItem is set. Otherwise enumItem itself is parsed as the text and enumNameItem
        /// stays empty.
        /// </summary>
        public static List<TEnumItem> GetSplitListEnum(string enumItem, MCXShapeData mcxDataReport, out string enumNameItem)
        { 
            string sl = string.Empty;
            List<TEnumItem> li = new List<TEnumItem>();
            li.Clear();
            enumNameItem = string.Empty;

            //searching for item enum   
            int idxEnumList = mcxDataReport.Enums.FindIndex(delegate(TEnum itemEnum)
            { return itemEnum.Name == enumItem; }
            );
            if (idxEnumList >= 0)
            {
                enumNameItem = enumItem;
                TEnum singleEnum = mcxDataReport.Enums[idxEnumList];

                sl = string.Empty;
                if (singleEnum.EnumItems.Count > 0)
                {
                    for (int idxe = 0; idxe < singleEnum.EnumItems.Count; idxe++)
                    {
                        sl = sl + singleEnum.EnumItems[idxe].Value.ToString() + "=" + singleEnum.EnumItems[idxe].Name;
                        if (idxe < singleEnum.EnumItems.Count - 1) sl = sl + ";";
                    }
                }
            }
            else
            {
                sl = enumItem;
            }

            //split element
            string [] SplitList = sl.Split(';');
            for(int ix=0; ix<SplitList.Length; ix++)
            {
                int idxEq = SplitList[ix].IndexOf("=");
                // Entries with no "=" or with "=" first are skipped. A name keeps everything after
                // the first "=", so "2=a=b" gives value 2 and name "a=b". Convert.ToInt32 throws a
                // FormatException when the part before "=" is not an integer. Example:
                // "0=Off;1=On" yields two items.
                if (idxEq > 0)
                {
                    int vl = Convert.ToInt32(SplitList[ix].Substring(0, idxEq));
                    string vName = SplitList[ix].Substring(idxEq + 1);
                    TEnumItem vEn = new TEnumItem();
                    vEn.Value = vl;
                    vEn.Name = vName;
                    li.Add(vEn);
                }
            }

            return li;
        }

        public static List<string> GetTextValueListFromParameters(MCXShapeData mcxData)
        { 
            //retrieve all the possibile TextValues item (used after for complete Textvalues enum) without repetition
            List<string> ltexValue = new List<string>();
            ltexValue.Clear();
            //find TextValues by Parameter elements
            foreach (Parameter param in mcxData.ParamList)
            {
                // Repeats are dropped by exact, case-sensitive comparison, so the list keeps
                // first-seen order.
                if (param.TextValues != null && param.TextValues != string.Empty && param.TextValues.Substring(0, 1) != "$") //is not a variable
                {
                    string elTextValue = param.TextValues;
                    bool newEntry = true;
                    if (ltexValue.Count > 0)
                    {
                        int idxTextValueItem = ltexValue.FindIndex(delegate(string itemString)
                        { return itemString == elTextValue; }
                        );
                        if (idxTextValueItem >= 0) newEntry = false;
                    }
                    if (newEntry) ltexValue.Add(elTextValue);
                }
            }
            return ltexValue;
        }

        /// <summary>
        /// return the path where Agfs are searching
        /// </summary>
        /// <param name="sCompilePath"></param>
        /// <returns></returns>
        public static string GetAGFPath(string sCompilePath)
        {
            // The App folder is used only when Program.IsRunningIntoDesign is true and the folder
            // exists. Otherwise BIN is tried, and if that is missing too the compile path itself
            // is returned.
            string path = sCompilePath + @"\App";
            if (!Program.IsRunningIntoDesign || !Directory.Exists(path)) path = sCompilePath + @"\BIN";
            if (!Directory.Exists(path)) path = sCompilePath;
            return path;
        }
        /// <summary>
        /// return TRUE if BoardType is AK2 (Special device for IKD)
        /// </summary>
        /// <param name="mcxData"></param>
        /// <returns></returns>
        public static bool isAK2Device (MCXShapeData mcxData)
        {
            string s = EDFUtils.GetEDFDeviceSpecificTag(mcxData, "BOARD_TYPE", "");
            if (s == "71") return true;
            return false;
        }
        
        /// <summary>
        /// return TRUE if BoardType is EKC (Special device for IKD)
        /// </summary>
        /// <param name="mcxData"></param>
        /// <returns></returns>
        public static bool isEKCDevice (MCXShapeData mcxData)
        {
            string s = EDFUtils.GetEDFDeviceSpecificTag(mcxData, "BOARD_TYPE", "");
            if (s == "62") return true;
            return false;
        }
       
        /// <summary>
        /// return TRUE if BoardType is MCX (Special device for Controller)
        /// </summary>
        /// <param name="mcxData"></param>
        /// <returns></returns>
        public static bool isMCXDevice (MCXShapeData mcxData)
        {
            // Unlike the other board checks, this passes "82" as the third argument, the same
            // string the result is compared with.
            string s = EDFUtils.GetEDFDeviceSpecificTag (mcxData, "BOARD_TYPE", "82");
            if (s == "82") return true;
            return false;
        }   
    }
}
