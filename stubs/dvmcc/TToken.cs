// Stand-in for the MCX-C compiler dvmcc: only the members MCXShape calls.

using System;
using System.Collections.Generic;
using System.Linq;

namespace dvmcc
{
	/// <summary>
	/// A node of a parsed expression: a literal, a name, an operator or a call with its operands.
	/// </summary>
	public class TToken
	{
		public TTokenType Type;

		/// <summary>Name, operator, literal text (Int, Real) or string value (Str).</summary>
		public string s;

		/// <summary>Operands or call arguments; a null entry stands for a missing operand.</summary>
		public List<TToken> SubTokens = new List<TToken>();

		internal TToken(TTokenType type, string text, params TToken[] subTokens)
		{
			Type = type;
			s = text;
			SubTokens.AddRange(subTokens);
		}

		public double GetDouble()
		{
			object n = TExprEval.ParseNumber(s);
			return n is double ? (double) n : n is long ? (long) n : 0;
		}

		public long GetInt64()
		{
			object n = TExprEval.ParseNumber(s);
			return n is double ? (long) (double) n : n is long ? (long) n : 0;
		}

		public bool IsString()
		{
			return Type == TTokenType.Str;
		}

		public string GetString()
		{
			return s;
		}

		/// <summary>
		/// Prints the token back as C text: groups in parentheses, binary operators between
		/// blanks, strings quoted.
		/// </summary>
		public string ToPlainText()
		{
			if (Type == TTokenType.Str)
				return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\t", "\\t") + "\"";
			if (SubTokens == null || (Type != TTokenType.Method && SubTokens.Count == 0))
				return s;
			string[] a = SubTokens.Select(t => t == null ? "" : t.ToPlainText()).ToArray();
			if (Type == TTokenType.Method)
				return s + "(" + string.Join(", ", a) + ")";
			return a.Length == 1 ? s + a[0] : a[0] + " " + s + " " + a[1];
		}
	}
}
