/*
 * Describes one quick setting: a parameter name plus a list of variable assignments, each tied to
 * an enum item name, a numeric value, or neither. int.MaxValue in Value marks a default
 * assignment, which applies whatever the parameter is set to. GetAssignmentsForValue filters the
 * list by name or by value and always keeps those defaults.
 */
using System.Collections.Generic;

namespace MCXShape
{
    public class TQuickSettingsDef
    {
        public string ParamName;

        public class TQSAssignment
        {
            public string EnumItemName;
            /// <summary>
            /// int.MaxValue is the sentinel for no value. ToString then prints only VarName = Expr;
            /// otherwise it prints, for example, 3: A = B.
            /// </summary>
            public int Value = int.MaxValue;
            public string VarName, Expr;
            public override string ToString()
            {
                if (Value == int.MaxValue)
                    return VarName + " = " + Expr;
                else
                    return Value.ToString() + ": " +
                           VarName + " = " + Expr;
            }
            /// <summary>
            /// Follows the ShouldSerialize naming pattern, so serializers that honour it leave
            /// Value out while it holds the sentinel.
            /// </summary>
            public bool ShouldSerializeValue()
            {
                return Value != int.MaxValue;
            }
        }
        public List<TQSAssignment> Assignments = new List<TQSAssignment>();

        /// <summary>
        /// possible qualificators: enum item name or value: the first qualificator has priority. If neither is given, all assignments are returned.
        /// Default assignments (without value) are always included.
        /// </summary>
        public List<TQSAssignment> GetAssignmentsForValue(string cEnumItemName = null, int iValue = int.MaxValue)
        {
            List<TQSAssignment> pRes = new List<TQSAssignment>();
            // A non-empty enum name wins and iValue is ignored. An assignment with a different
            // name is kept only if it is a default.
            if (!string.IsNullOrEmpty(cEnumItemName))
            {
                foreach (TQSAssignment p in Assignments)
                {
                    if (!string.IsNullOrEmpty(p.EnumItemName) && p.EnumItemName == cEnumItemName)
                        pRes.Add(p);
                    else //it is a default assignment
                    if (string.IsNullOrEmpty(p.EnumItemName) && p.Value == int.MaxValue)
                        pRes.Add(p);
                }
            }
            else
            {
                // Example: with assignments for values 1 and 2 plus one default, iValue 2 returns
                // the 2 and the default. Giving no iValue, or passing int.MaxValue, returns all
                // three.
                foreach (TQSAssignment p in Assignments)
                {
                    if (p.Value == iValue)
                        pRes.Add(p);
                    else //it is a default assignment
                    if (p.Value == int.MaxValue)
                        pRes.Add(p);
                    else //no value given: every assignment
                    if (iValue == int.MaxValue)
                        pRes.Add(p);
                }
            }
            return pRes;
        }

        /// <summary>
        /// Returns the distinct variable names assigned.
        /// </summary>
        public List<string> GetAllVariablesAssigned()
        {
            List<string> pRes = new List<string>();
            foreach (TQSAssignment p in Assignments)
            {
                // Keeps first-seen order. A null VarName is kept at most once. Contains makes the
                // loop quadratic in the number of assignments.
                if (!pRes.Contains(p.VarName)) pRes.Add(p.VarName);
            }
            return pRes;
        }
        public override string ToString()
        {
            return ParamName;
        }
    }
}
