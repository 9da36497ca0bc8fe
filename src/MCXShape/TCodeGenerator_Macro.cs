using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Web.UI;
using LandeTec;

namespace MCXShape
{
    /*
     * This class is a code generator. It generates output (by manipulating a template file). 
     * For example it can be used to generate the KBasic file, or the KConfig file, or a macro file replacing whatever 
     * is in between tags, like:
     * $(BeginFor NumDigInputs)
     * $(MacroNameDeclaration) DI_$(CountOf_Device)
     * $(MacroNameValue) $(InstanceOfDevice) + 1000
     * $(EndFor NumDigInputs)
     * replaced by
     * #define DI_0    1000
     * #define DI_1    1001
     * #define DI_2    1002
     * #define DI_3    1003
     * #define DI_5    1005
     * #define DI_6    1006
     * #define DI_7    1007
     * Here note that some instances of the device are disabled, and for that reason there is a gap in the list, however, 
     * the instance index that is used in the formula is NOT re-numbered, as it is typically used to get 
     * a unique address of a resource in the system, so DI_5 is NOT renamed DI_4 or any other number.
     * 
     * This logic is similar to "Object Serialization" because it knows about applications, devices, menus and other 
     * objects (of the SDK) and iterates over each one of them to generate the output.
     * The class is derived, to be able to generate custom configurations (that are not included 
     * in the KSh or KB templates, or as macros)
     * 
     * */
    public class TCodeGenerator_Macro
    {
        /// <summary>
        /// One template rule: which SDK type it applies to, the output name, the value pattern and
        /// the joiner that concatenates instances.
        /// </summary>
        public class TMacroDef
        {
            /// <summary>
            /// Only serialized so the XML shows a readable label. Values read back are discarded.
            /// </summary>
            [XmlAttribute]
            public string DebugStr
            {
                get { return ToString(); }
                set { }
            }

            public string ApplyToType;          //to which element of the SDK is related
            public string Name;                 //name of the macro (just the name, without the BEGIN_MACRO_TOKEN or MACRO_TOKEN)
            public string Value;                //value of the macro
            public string Joiner;               //to create long lists of macros
            /// <summary>
            /// CloseMacro(iScope) closes every definition whose Scope is at least iScope. Scope 0
            /// macros stay in AllMacros after closing.
            /// </summary>
            public int Scope;                   //when to generate output

            public TMacroDef() { ApplyToType = null; Name = null; Joiner = null; Value = null; Scope = 0; }
            public TMacroDef(string cApplyToType, string cName, string cJoiner, string cValue, int iScope = 0) {
                ApplyToType = cApplyToType; Name = cName; Joiner = cJoiner; Value = cValue; Scope = iScope;
            }
            
            public override string ToString() { return "[" + ApplyToType + "] " + Name; }
        }

        public class TCodeGenerator_Macro_Config
        {
            public TCodeGenerator_Macro_Config() { }

            public int Version = 100;
            public List<TMacroDef> MacroDefList = new List<TMacroDef>();
        }



        /// <summary>
        /// With SmartIndent, continuation lines of a multi-line value are padded to the column
        /// where the tag sits.
        /// </summary>
        public bool SmartIndent = true;     //the algorithm to generate macros like <Type> <Instance> = <Instance>; works partially but it's hard to take control of it when to generate instances for just enabled elements or all elements. 
        //When SmartIndent is enabled, it will replace $(MacroName) tags by their value, understanding if you are replacing a multiline string in the middle of a text line
        //or a complete line (in which case the tag to replace is the beggining of the line followed by $(MacroName) - requires the Value to be a string of multiple lines
        //joined by \n to achieve this functionality - with SmartIndent disabled, this doesn't work.

        public string OutputPath;           //Path where the output (code) will be stored

        public List<TMacroDef> MacroDefList = new List<TMacroDef>(); // definition of macro to expand, macros can be named either "$name" or "name". 
        //In the second case, they are not called macros but variables, and therefore are not added to the List<> AllMacros, but used internally and stored in the Dictionary of ClassInstances[]
        //This is useful to allow for builtin numerical values that can appear with the names of instances.

        private Dictionary<string, string> AllMacros = new Dictionary<string, string>();    //pending to generate output
        /// <summary>
        /// The counters use two kinds of key: type names, counted once per object, and expanded
        /// macro names, counted once per output.
        /// </summary>
        private Dictionary<string, int> ClassInstances = new Dictionary<string, int>();     //count the instances of each type, for the list macros, and always generated

        public void SaveConfig(string cPath)
        {
            TCodeGenerator_Macro_Config tcConfigData = new TCodeGenerator_Macro_Config();
            tcConfigData.MacroDefList = MacroDefList;

            Utils.SaveXMLParams(cPath, tcConfigData);
        }

        public void LoadConfig(string cPath)
        {
            TCodeGenerator_Macro_Config tcConfigData = Utils.LoadXMLParams<TCodeGenerator_Macro_Config>(cPath, new TCodeGenerator_Macro_Config());

            MacroDefList = tcConfigData.MacroDefList;
        }

        public virtual void GenerateCustomMacroList()
        {
        }

        /// <summary>
        /// Each element is counted and expanded in list order, so instance positions follow the
        /// list order.
        /// </summary>
        protected virtual void GenerateCustomMacroListForSpecificTypeList<T>(string cTypeName, List<T> list)
        {
            foreach (T v in list)
            {
                object x = (object)v;
                GenerateCustomMacroListForSpecificType(cTypeName, x);
            }
        }


        /// <summary>
        /// For each definition of this type, this expands the name and value, then appends the
        /// result to AllMacros using the joiner.
        /// </summary>
        protected virtual void GenerateCustomMacroListForSpecificType(string cTypeName, object x)
        {
            int iInstanceOrderPosition = IncreaseCountOf(cTypeName);    //this calculates a key that identifies this item (array of mcxd.VariablesList for example)
            //match with entries in MacroDefList

            for (int i = 0; i < MacroDefList.Count; i++)
            {
                if (MacroDefList[i].ApplyToType == cTypeName)  //Logical Variable
                {
                    string cItemName = MacroDefList[i].Name;
                    if (cItemName.IndexOf("$(") >= 0)    //we ecnoutered an item to evaluate like "$(LogicalVariableDeclaration_$(VAT))"
                    {
                        cItemName = cItemName.Replace("$(Type)", cTypeName);
                        cItemName = ReplaceMacroForSpecificType(cItemName, x);
                    }
                    // Without a joiner, only the first instance of the type produces output.
                    // Repeating a non-list macro would yield duplicate definitions.
                    if ((MacroDefList[i].Joiner == null || MacroDefList[i].Joiner.Length <= 0) && iInstanceOrderPosition > 1) continue;  //no need to repeat this macro, produces compile error



                    // Counted per expanded name, so items that expand to different names each get
                    // their own sequence starting at 0.
                    int iCount = IncreaseCountOf(cItemName);  //keep track of number of this type of variable (individual objects like ApplicationsList, not each instance of them)


                    string val = MacroDefList[i].Value;
                    //$(APP) should be replaced when the stringformat of the value is LogicalVariableDeclaration_<VAR>_$(APP), and the $(APP) is finalized
                    //but the order in which macros are evaluated is random, so it can't be
                    if (val.IndexOf("$(") >= 0)  //it will match "$APP"
                    {
                        val = val.Replace("$(Type)", cTypeName);
                        // The count is 1-based, so the third item gets "2".
                        val = val.Replace("$(InstanceOrderPosition)", (iCount - 1).ToString());   //numbers are starting from 0
                        val = ReplaceMacroForSpecificType(val, x);
                    }
                    if (val.IndexOf("=(") >= 0) //store instance of other object, by using the variable directly f.ex. = APP
                    {
                        val = EvaluateExpr(val, x, cTypeName, iCount - 1);
                    }

                    string value;
                    // The first value is stored as is. Later values are added as existing + Joiner
                    // + new value.
                    if (AllMacros.TryGetValue(cItemName, out value)) AllMacros[cItemName] = value + MacroDefList[i].Joiner + val;
                    else AllMacros.Add(cItemName, val);
                }
            }

            ProcessSubItems(x);
        }

        /// <summary>
        /// Returns the 1-based count after incrementing, so the first call for a name returns 1.
        /// </summary>
        protected int IncreaseCountOf(string cName)
        {
            int iCount;
            if (!ClassInstances.TryGetValue(cName, out iCount))
            {
                iCount = 1;
                ClassInstances.Add(cName, iCount);
                return 1;
            }
            else
                return ++ClassInstances[cName];
        }

        /// <summary>
        /// Definitions are collected first and written afterwards, so no file is written until
        /// every macro in the scope is closed. A name with the FILE: prefix writes its value to
        /// OutputPath, using the rest of the name as the file name.
        /// </summary>
        protected void CloseMacro(int iScope)
        {
            List<TMacroDef> lToRemove = new List<TMacroDef>();
            foreach (TMacroDef md in MacroDefList)
            {
                if (md.Scope >= iScope)
                {
                    CloseMacro(md);
                    lToRemove.Add(md);
                }
            }
            foreach (TMacroDef md in lToRemove)
            {
                // Definitions that produced no value write no file.
                if (md.Name.StartsWith("FILE:") && AllMacros.ContainsKey(md.Name))
                {
                    File.WriteAllText(Path.Combine(OutputPath, md.Name.Substring(5)), AllMacros[md.Name]);
                    if (md.Scope > 0) AllMacros.Remove(md.Name);
                }
            }
        }

        protected void CloseMacro(TMacroDef md)
        {
            string value;
            // Scope 0 macros keep their value and counter so they can still be emitted later.
            if (!AllMacros.TryGetValue(md.Name, out value)) value = ""; //Then join "$(ItemName)" and value - "definiceMacroBighouse = $(ItemName)" ---> "definiceMacroBighouse = 1 2 3 4 5" ( or definiceMacroBighouse = Bighouse CA 1 Bighouse CA 2 Bighouse CA 3 Bighouse CA 4 Bighouse CA 5)               
            //this also removes the macro from AllMacros, only if it's not a macro to output when it closes
            else if (md.Scope > 0 && !md.Name.StartsWith("FILE:")) AllMacros.Remove(md.Name);

            int c;
            if (!ClassInstances.TryGetValue(md.Name, out c)) c = 0; //in config files NUM_APPS is the number of apps (Applications);
            else if (md.Scope > 0) ClassInstances.Remove(md.Name);


            int numLV;
            if (!ClassInstances.TryGetValue(md.ApplyToType, out numLV)) numLV = 0; //in config files NUM_APPS is the number of apps (Applications);

            // $(NumInstances) is the count of the type the definition applies to, not the count of
            // the macro itself.
            value = value.Replace("$(NumInstances)", numLV.ToString());

            foreach (string className in ClassInstances.Keys)
            {
                value = value.Replace("$(NumInstancesOf_" + className + ")", ClassInstances[className].ToString());     //instead of $(NumLVs)
                value = value.Replace("$(CountOf_" + className + ")", ClassInstances[className].ToString());           //instead of $(TotalLVs), same thing, different name (use this now)
            }

            //In the macro store the number of items at the time the macro is closed
            //f.ex. by using $(TotalLVs) in the macro definition. The macro $(LogicalVariableDeclaration_$(VAT)) contains the macro $(TotalLVs)
            if (AllMacros.ContainsKey(md.Name)) AllMacros[md.Name] = value;

            if (md.Name.StartsWith("FILE:"))
            {
                //do not replace $(FILE:MacroFile).
            }
            else
            {
                string val = c.ToString();
                Dictionary<string, string> AllMacrosNew = new Dictionary<string, string>();

                // The finished value is substituted into every other pending macro. A new
                // dictionary is built because entries cannot be reassigned while the keys are
                // being enumerated.
                foreach (string k in AllMacros.Keys)
                {
                    string v = AllMacros[k];
                    v = v.Replace("$(NumInstancesOf_" + md.Name + ")", val);
                    v = v.Replace("$(CountOf_" + md.Name + ")", val);
                    if (SmartIndent) v = ReplaceMacroWithIndent(v, "$(" + md.Name + ")", value);
                    else v = v.Replace("$(" + md.Name + ")", value);

                    AllMacrosNew.Add(k, v);
                }

                AllMacros = AllMacrosNew;
            }
        }

        /// <summary>
        /// Replaces every occurrence of cName. For a tag at column 4, each "\n" in val becomes "\n"
        /// followed by 4 spaces.
        /// </summary>
        private string ReplaceMacroWithIndent(string template, string cName, string val)
        {
            StringBuilder sb = new StringBuilder();
            int pos = 0;
            while (pos < template.Length)
            {
                bool found;
                int nextpos = template.IndexOf(cName, pos);
                if (nextpos < 0)
                {
                    nextpos = template.Length;   //end of line
                    found = false;
                }
                else found = true;
                sb.Append(template, pos, nextpos - pos);
                if (found)
                {
                    string indentedVal = val;
                    if (nextpos > 0)
                    {
                        // At column 0 of a later line, the width is 0 and no padding is added. In
                        // the first line, no newline is found (-1), so the pad equals nextpos.
                        int linestartpos = template.LastIndexOf('\n', nextpos);
                        //pad each line with previous text 
                        indentedVal = val.Replace("\n", "\n" + "".PadRight(nextpos - linestartpos - 1));
                    }
                    sb.Append(indentedVal);
                }
                pos = nextpos + cName.Length;
            }

            return sb.ToString();
        }

        protected virtual string ReplaceMacroForSpecificType(string res, object x)
        {
            return res;
        }

        protected virtual void ProcessSubItems(object x)
        {
        }

        public string GetMacroValue(string cName, string cDefault)
        {
            string v;
            if (AllMacros.TryGetValue(cName, out v)) return v;
            else return cDefault;
        }



        //given description like "Main Menu" or "Case 1 Temp" it converts to a valid C macro keeping letter case and numbers
        public static String DescriptionToName(string cDescr)
        {
            System.Globalization.CultureInfo c1 = new System.Globalization.CultureInfo("en-US");
            String name = "";
            for (int j = 0; j < cDescr.Length; j++)
            {
                char ch = cDescr[j];
                if (Char.ToUpper(ch, c1) >= 'A' && Char.ToUpper(ch, c1) <= 'Z')
                    ;
                else if (ch == '_')
                    ;
                else if (ch >= '0' && ch <= '9')
                {
                    if (j == 0) name += "N"; // first character must not be a number
                }
                else ch = '_';

                name += ch.ToString();
            }
            return name;
        }

        public virtual string EvaluateExpr(string template, object x, string cTypeName, int iInstanceOrderPosition)
        {
            return null;
        }

    }
}
