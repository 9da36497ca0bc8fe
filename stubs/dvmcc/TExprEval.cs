// Stand-in for the MCX-C compiler dvmcc: only the members MCXShape calls. It parses and evaluates
// C expressions (literals, names, calls, groups, unary ! - ~, the binary C operators with C
// precedence, and = / <> for == / !=).

using System;
using System.Collections.Generic;
using System.Globalization;

namespace dvmcc
{
	/// <summary>
	/// Parses and evaluates C expressions. Names and calls are passed to EvaluateUserMeth; a name
	/// that it does not handle is an error.
	/// </summary>
	public class TExprEval
	{
		/// <summary>Errors of the last ParseExpr or EvaluateExpr call.</summary>
		public List<string> ParseErrors = new List<string>();

		/// <summary>Stays true while the evaluated expression uses only constants; user handlers clear it.</summary>
		protected bool ConstantExpr = true;

		// Binary operators by precedence, lowest first.
		static readonly string[][] m_Levels = {
			new[] { "||" }, new[] { "&&" }, new[] { "|" }, new[] { "^" }, new[] { "&" },
			new[] { "==", "!=", "=", "<>" }, new[] { "<", "<=", ">", ">=" }, new[] { "<<", ">>" },
			new[] { "+", "-" }, new[] { "*", "/", "%" } };

		// Longest first, so that "<=" is not read as "<".
		static readonly string[] m_Ops = {
			"<<", ">>", "<=", ">=", "==", "!=", "<>", "&&", "||",
			"+", "-", "*", "/", "%", "<", ">", "=", "!", "~", "&", "^", "|", "(", ")", "," };

		string m_Src;
		int m_Pos;

		/// <summary>
		/// Parses s into a tree whose root is a group, so it prints as "(...)". Names are tpId,
		/// operators tpOp (as written, "=" and "<>" included).
		/// </summary>
		public TToken ParseExpr(string s)
		{
			ParseErrors.Clear();
			int idx = 0;
			return Parse(s, ref idx, false);
		}

		public object EvaluateExpr(string s)
		{
			int idx = 0;
			return Evaluate(s, ref idx, false);
		}

		/// <summary>
		/// Evaluates the expression starting at idx; it ends at the end of s or at the first
		/// unmatched ')', where idx is left.
		/// </summary>
		public object EvaluateExpr(string s, ref int idx)
		{
			return Evaluate(s, ref idx, true);
		}

		object Evaluate(string s, ref int idx, bool stopAtParen)
		{
			ParseErrors.Clear();
			TToken tk = Parse(s, ref idx, stopAtParen);
			if (ParseErrors.Count > 0)
				return null;
			ToMethods(tk);
			ConstantExpr = true;
			try {
				return EvaluateAll(ref tk);
			} catch (Exception e) {
				AddParseError(TParseErrorType.EvaluationError, e.Message, tk);
				return null;
			}
		}

		/// <summary>
		/// Called for every name, call and operator before the built-in operators, with the
		/// evaluated operands (a name without operands gets one null). False means not handled.
		/// </summary>
		public virtual bool EvaluateUserMeth(TToken tk, string name, object[] args, out object ret)
		{
			ret = null;
			return false;
		}

		/// <summary>
		/// Evaluates a token: literals give their value, a group its last operand, other Method
		/// tokens go to EvaluateUserMeth and then to the built-in operators.
		/// </summary>
		protected virtual object EvaluateAll(ref TToken tk)
		{
			if (tk == null)
				return null;
			switch (tk.Type) {
				case TTokenType.Int: return tk.GetInt64();
				case TTokenType.Real: return tk.GetDouble();
				case TTokenType.Str: return tk.s;
				case TTokenType.Method: break;
				default:
					AddParseError(TParseErrorType.EvaluationError, "Unexpected token '" + tk.s + "'.", tk);
					return null;
			}
			object[] p = new object[tk.SubTokens.Count];
			for (int i = 0; i < p.Length; i++) {
				TToken t = tk.SubTokens[i];
				p[i] = EvaluateAll(ref t);
			}
			if (tk.s == "")
				return p.Length > 0 ? p[p.Length - 1] : null;
			object ret;
			if (EvaluateUserMeth(tk, tk.s, p, out ret))
				return ret;
			if (IsNameStart(tk.s[0])) {
				AddParseError(TParseErrorType.EvaluationError, "Unknown identifier '" + tk.s + "'.", tk);
				return null;
			}
			for (int i = 0; i < p.Length; i++)
				TranslateToStandardType(ref p[i]);
			return p.Length == 1 ? Unary(tk.s, p[0]) : Binary(tk.s, p[0], p[1]);
		}

		/// <summary>Turns integral values and bool into long and other numbers into double; anything else is kept as it is.</summary>
		protected void TranslateToStandardType(ref object o)
		{
			if (o is bool)
				o = (bool) o ? 1L : 0L;
			else if (o is double || o is float || o is decimal)
				o = Convert.ToDouble(o, CultureInfo.InvariantCulture);
			else if (o is int || o is long || o is short || o is sbyte || o is byte || o is ushort || o is uint || o is ulong || o is char)
				o = Convert.ToInt64(o, CultureInfo.InvariantCulture);
		}

		protected void AddParseError(TParseErrorType type, string msg, TToken tk)
		{
			ParseErrors.Add(type + ": " + msg);
		}

		/// <summary>The value as int: null and non-numeric values give 0, bool 0/1, reals are truncated.</summary>
		public static int GetInt(object o)
		{
			object n = ToNumber(o);
			return n is double ? (int) (double) n : (int) (long) n;
		}

		/// <summary>The value as text; null gives "".</summary>
		public static string GetString(object o)
		{
			if (o == null)
				return "";
			IFormattable f = o as IFormattable;
			return f != null ? f.ToString(null, CultureInfo.InvariantCulture) : o.ToString();
		}

		/// <summary>A long or double for the text of a C number (decimal, 0x hex, real), else null.</summary>
		internal static object ParseNumber(string s)
		{
			long l;
			double d;
			s = s.Trim();
			if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
				&& long.TryParse(s.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out l))
				return l;
			if (long.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l))
				return l;
			if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				return d;
			return null;
		}

		// A long or double for any value; null, non-numeric strings and other objects give 0.
		static object ToNumber(object o)
		{
			string s = o as string;
			if (s != null)
				return ParseNumber(s) ?? 0L;
			if (o is double || o is float || o is decimal)
				return Convert.ToDouble(o, CultureInfo.InvariantCulture);
			if (o is IConvertible)
				try {
					return Convert.ToInt64(o, CultureInfo.InvariantCulture);
				} catch (Exception) { }
			return 0L;
		}

		static bool IsTrue(object o)
		{
			object n = ToNumber(o);
			return n is double ? (double) n != 0 : (long) n != 0;
		}

		static object Unary(string op, object a)
		{
			object n = ToNumber(a);
			switch (op) {
				case "!": return IsTrue(a) ? 0L : 1L;
				case "-": return n is double ? (object) -(double) n : -(long) n;
				case "~": return ~GetLong(n);
			}
			throw new InvalidOperationException("Unknown operator '" + op + "'.");
		}

		static object Binary(string op, object a, object b)
		{
			if (op == "=") op = "==";
			if (op == "<>") op = "!=";
			bool str = a is string || b is string;
			if (str && op == "+")
				return GetString(a) + GetString(b);
			bool cmp = op == "==" || op == "!=" || op == "<" || op == "<=" || op == ">" || op == ">=";
			if (str && cmp && (ParseNumber(GetString(a)) == null || ParseNumber(GetString(b)) == null))
				return Compare(op, string.CompareOrdinal(GetString(a), GetString(b)));
			object x = ToNumber(a), y = ToNumber(b);
			if (x is double || y is double) {
				double d1 = Convert.ToDouble(x), d2 = Convert.ToDouble(y);
				switch (op) {
					case "+": return d1 + d2;
					case "-": return d1 - d2;
					case "*": return d1 * d2;
					case "/": return d1 / d2;
					case "%": return d1 % d2;
				}
				if (cmp)
					return Compare(op, d1.CompareTo(d2));
			}
			long l1 = GetLong(x), l2 = GetLong(y);
			switch (op) {
				case "+": return l1 + l2;
				case "-": return l1 - l2;
				case "*": return l1 * l2;
				case "/": return l1 / l2;
				case "%": return l1 % l2;
				case "<<": return l1 << (int) l2;
				case ">>": return l1 >> (int) l2;
				case "&": return l1 & l2;
				case "^": return l1 ^ l2;
				case "|": return l1 | l2;
				case "&&": return IsTrue(x) && IsTrue(y) ? 1L : 0L;
				case "||": return IsTrue(x) || IsTrue(y) ? 1L : 0L;
			}
			if (cmp)
				return Compare(op, l1.CompareTo(l2));
			throw new InvalidOperationException("Unknown operator '" + op + "'.");
		}

		static long GetLong(object n)
		{
			return n is double ? (long) (double) n : (long) n;
		}

		static object Compare(string op, int c)
		{
			bool r = op == "==" ? c == 0 : op == "!=" ? c != 0 : op == "<" ? c < 0 : op == "<=" ? c <= 0 : op == ">" ? c > 0 : c >= 0;
			return r ? 1L : 0L;
		}

		// Turns a parsed tree into the evaluation form: names and operators become Method tokens,
		// "=" and "<>" become "==" and "!=", and a name or call without operands gets [null].
		static void ToMethods(TToken tk)
		{
			if (tk == null || (tk.Type != TTokenType.tpId && tk.Type != TTokenType.tpOp && tk.Type != TTokenType.Method))
				return;
			if (tk.Type == TTokenType.tpOp)
				tk.s = tk.s == "=" ? "==" : tk.s == "<>" ? "!=" : tk.s;
			tk.Type = TTokenType.Method;
			foreach (TToken t in tk.SubTokens)
				ToMethods(t);
			if (tk.SubTokens.Count == 0)
				tk.SubTokens.Add(null);
		}

		// ---- Parser: recursive descent over m_Src from m_Pos ----

		TToken Parse(string s, ref int idx, bool stopAtParen)
		{
			m_Src = s;
			m_Pos = idx;
			TToken root = new TToken(TTokenType.Method, "");
			try {
				root.SubTokens.Add(ParseBinary(0));
				TTokenType kind;
				string t = Peek(out kind);
				if (t != null && !(stopAtParen && kind == TTokenType.tpOp && t == ")"))
					throw new FormatException("Unexpected '" + t + "'");
			} catch (FormatException e) {
				AddParseError(TParseErrorType.SyntaxError, e.Message + " at position " + m_Pos + ".", null);
				// The text is kept as it is, so that printing the tree gives it back.
				root.SubTokens.Clear();
				root.SubTokens.Add(new TToken(TTokenType.Method, s.Substring(idx).Trim()) { SubTokens = null });
			}
			idx = m_Pos;
			return root;
		}

		TToken ParseBinary(int level)
		{
			if (level == m_Levels.Length)
				return ParseUnary();
			TToken left = ParseBinary(level + 1);
			for (;;) {
				TTokenType kind;
				string op = Peek(out kind);
				if (kind != TTokenType.tpOp || Array.IndexOf(m_Levels[level], op) < 0)
					return left;
				Next();
				left = new TToken(TTokenType.tpOp, op, left, ParseBinary(level + 1));
			}
		}

		TToken ParseUnary()
		{
			TTokenType kind;
			string t = Peek(out kind);
			if (t == null)
				throw new FormatException("Unexpected end of expression");
			if (kind == TTokenType.tpOp && (t == "!" || t == "-" || t == "~")) {
				Next();
				return new TToken(TTokenType.tpOp, t, ParseUnary());
			}
			if (kind == TTokenType.tpOp && t == "(") {
				Next();
				TToken g = new TToken(TTokenType.Method, "", ParseBinary(0));
				Expect(")");
				return g;
			}
			if (kind == TTokenType.tpOp)
				throw new FormatException("Unexpected '" + t + "'");
			Next();
			if (kind != TTokenType.tpId || !IsOp("("))
				return new TToken(kind, t);
			Next();
			TToken call = new TToken(TTokenType.Method, t);
			if (!IsOp(")")) {
				call.SubTokens.Add(ParseBinary(0));
				while (IsOp(",")) {
					Next();
					call.SubTokens.Add(ParseBinary(0));
				}
			}
			Expect(")");
			return call;
		}

		bool IsOp(string op)
		{
			TTokenType kind;
			return Peek(out kind) == op && kind == TTokenType.tpOp;
		}

		void Expect(string op)
		{
			if (!IsOp(op))
				throw new FormatException("'" + op + "' expected");
			Next();
		}

		void Next()
		{
			TTokenType kind;
			Lex(out kind);
		}

		// The next token without reading it; blanks before it are skipped.
		string Peek(out TTokenType kind)
		{
			SkipBlanks();
			int p = m_Pos;
			string t = Lex(out kind);
			m_Pos = p;
			return t;
		}

		// Reads the token at m_Pos (after blanks) and moves past it; null at the end of the text.
		// A string gives its value without quotes.
		string Lex(out TTokenType kind)
		{
			SkipBlanks();
			kind = TTokenType.tpOp;
			if (m_Pos >= m_Src.Length)
				return null;
			int start = m_Pos;
			char c = m_Src[m_Pos];
			if (IsNameStart(c)) {
				while (m_Pos < m_Src.Length && (IsNameStart(m_Src[m_Pos]) || char.IsDigit(m_Src[m_Pos])))
					m_Pos++;
				kind = TTokenType.tpId;
				return m_Src.Substring(start, m_Pos - start);
			}
			if (char.IsDigit(c) || (c == '.' && m_Pos + 1 < m_Src.Length && char.IsDigit(m_Src[m_Pos + 1]))) {
				kind = TTokenType.Int;
				if (c == '0' && m_Pos + 1 < m_Src.Length && char.ToLower(m_Src[m_Pos + 1]) == 'x') {
					m_Pos += 2;
					while (m_Pos < m_Src.Length && Uri.IsHexDigit(m_Src[m_Pos]))
						m_Pos++;
				} else {
					while (m_Pos < m_Src.Length && (char.IsDigit(m_Src[m_Pos]) || m_Src[m_Pos] == '.')) {
						if (m_Src[m_Pos] == '.') kind = TTokenType.Real;
						m_Pos++;
					}
					if (m_Pos < m_Src.Length && char.ToLower(m_Src[m_Pos]) == 'e') {
						kind = TTokenType.Real;
						m_Pos++;
						if (m_Pos < m_Src.Length && (m_Src[m_Pos] == '+' || m_Src[m_Pos] == '-'))
							m_Pos++;
						while (m_Pos < m_Src.Length && char.IsDigit(m_Src[m_Pos]))
							m_Pos++;
					}
				}
				string num = m_Src.Substring(start, m_Pos - start);
				// C suffixes (1L, 0xFFFFFFFFu) do not change the value here.
				while (m_Pos < m_Src.Length && "uUlL".IndexOf(m_Src[m_Pos]) >= 0)
					m_Pos++;
				return num;
			}
			if (c == '"') {
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				for (m_Pos++; m_Pos < m_Src.Length && m_Src[m_Pos] != '"'; m_Pos++) {
					if (m_Src[m_Pos] == '\\' && m_Pos + 1 < m_Src.Length) {
						m_Pos++;
						char e = m_Src[m_Pos];
						sb.Append(e == 'n' ? '\n' : e == 't' ? '\t' : e);
					} else
						sb.Append(m_Src[m_Pos]);
				}
				if (m_Pos >= m_Src.Length)
					throw new FormatException("Unterminated string");
				m_Pos++;
				kind = TTokenType.Str;
				return sb.ToString();
			}
			foreach (string op in m_Ops)
				if (string.CompareOrdinal(m_Src, m_Pos, op, 0, op.Length) == 0) {
					m_Pos += op.Length;
					return op;
				}
			throw new FormatException("Unexpected '" + c + "'");
		}

		void SkipBlanks()
		{
			while (m_Pos < m_Src.Length && char.IsWhiteSpace(m_Src[m_Pos]))
				m_Pos++;
		}

		static bool IsNameStart(char c)
		{
			return char.IsLetter(c) || c == '_';
		}
	}
}
