/*
 * Maps the type names held in Items to numeric codes, to define names from the parallel Defines
 * list, to byte sizes and to a bit flag, and fills grid combo columns with them. GetDefine depends
 * on GetVarTypeCode, because a code is a list position plus one, so both lists must stay
 * index-aligned.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace MCXShape
{
    class TypeEnum
    {
        /// <summary>
        /// Order matters: a type's code is its index here plus one, so S8 is 1 and S64 is 12. U1 is
        /// listed but never yields a code of its own.
        /// </summary>
        static List<string> Items = new List<string>() { "S8", "U8", "S16", "U16", "S32", "U32", "F32", "S1", "U1", "STR", "F64", "S64" };
        /// <summary>
        /// Index-aligned with Items; the two TYPE_BOOL entries serve S1 and U1.
        /// </summary>
        static List<string> Defines = new List<string>() { "TYPE_INT8", "TYPE_UINT8", "TYPE_INT16", "TYPE_UINT16", "TYPE_INT32", "TYPE_UINT32", "TYPE_REAL32", "TYPE_BOOL", "TYPE_BOOL", "TYPE_STR", "TYPE_REAL64", "TYPE_INT64" };

        public static string[] GetSupportedTypes()
        {
            return Items.ToArray();
        }

        public static void SetComboBoxColumn(DataGridViewComboBoxColumn column)
        {
            column.Items.Clear();
            for (byte i = 0; i < Items.Count; i++)
            {
                column.Items.Add(Items[i]);
            }
        }

        public static int GetVarTypeCode(string VarTypeStr)
        {
            // U1 is folded into S1, so both return code 8.
            if (VarTypeStr == "U1") VarTypeStr = "S1" ;
            for (byte i = 0; i < Items.Count; i++)
            {
                if (Items[i] == VarTypeStr) return i + 1;
            }
            return 0;
        }

        public static string GetDefine(string VarTypeStr)
        {
            int Num = GetVarTypeCode(VarTypeStr);
            // An unknown, empty or null type gives code 0, which falls back to the first define,
            // TYPE_INT8.
            if (Num < 1) return Defines[0];
            else return Defines[Num - 1];
        }

        public static int GetTypeByteSize(string VarTypeStr)
        {
            if (string.IsNullOrEmpty(VarTypeStr)) return 0;
            // U64 gets a size even though Items does not list it.
            if (VarTypeStr == "S64" || VarTypeStr == "U64" || VarTypeStr == "F64") return 8;
            if (VarTypeStr == "S32" || VarTypeStr == "U32" || VarTypeStr == "F32") return 4;
            if (VarTypeStr == "S16" || VarTypeStr == "U16") return 2;
            if (VarTypeStr == "S8" || VarTypeStr == "U8") return 1;

            // Bit types take one whole byte.
            if (VarTypeStr == "S1" || VarTypeStr == "U1") return 1;

            return 0;
        }

        public static bool IsBit(string VarTypeStr)
        {
            if (string.IsNullOrEmpty(VarTypeStr)) return false;
            if (VarTypeStr == "S1" || VarTypeStr == "U1") return true;

            return false;
        }

    }
}
