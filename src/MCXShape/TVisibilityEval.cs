/*
 * Evaluates dependence and visibility rules over a project. Names are the project's defines (a
 * disabled define gives 0, an enabled one its Value, or 1 when Value is empty) and variables (their
 * default value); IsDefine(X) gives 1 when define X exists and is enabled. Any other name is left to
 * the base evaluator, which records a parse error.
 */
using System;
using System.Globalization;
using dvmcc;

namespace MCXShape
{
    public class TVisibilityEval : TExprEval
    {
        MCXShapeData mcxData;

        public TVisibilityEval(MCXShapeData mcxData)
        {
            this.mcxData = mcxData;
        }

        protected override object EvaluateAll(ref TToken tk)
        {
            // The argument of IsDefine is a name, not a value: it is not evaluated.
            if (tk != null && tk.Type == TTokenType.Method && tk.s == "IsDefine" && tk.SubTokens.Count == 1 && tk.SubTokens[0] != null)
            {
                string name = tk.SubTokens[0].s;
                DefineElement d = mcxData.DefineList.Find(delegate(DefineElement x) { return x.Name == name; });
                return (d != null && d.Enabled) ? 1L : 0L;
            }
            return base.EvaluateAll(ref tk);
        }

        public override bool EvaluateUserMeth(TToken tk, string name, object[] args, out object ret)
        {
            ret = null;
            if (args.Length != 1 || args[0] != null) return false;
            DefineElement d = mcxData.DefineList.Find(delegate(DefineElement x) { return x.Name == name; });
            if (d != null)
            {
                if (!d.Enabled) ret = 0L;
                else if (string.IsNullOrEmpty(d.Value)) ret = 1L;
                else ret = ToNumber(d.Value);
                return true;
            }
            Parameter p = mcxData.ParamList.Find(delegate(Parameter x) { return x.VariableName == name; });
            if (p == null) p = mcxData.StatusVarList.Find(delegate(Parameter x) { return x.VariableName == name; });
            if (p != null)
            {
                ret = ToNumber(p.DefaultValue);
                return true;
            }
            return false;
        }

        static object ToNumber(string s)
        {
            long l;
            double d;
            if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
            return s;
        }
    }
}
