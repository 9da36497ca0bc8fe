// Stand-in for the MCX-C compiler dvmcc.exe: only what MCXShape's ED4 packaging runs,
// "dvmcc.exe -g -c VisibilityRules_main.c -o Visib.vr". It reads the source and the files it
// #includes (those not found, such as the system libraries, are skipped), takes the rules of
// CheckVisibilityRules ("if (iCondition == N) return RULE;") and writes each rule as one line
// "N: postfix code" to the output; with -g it also lists the names the rules use in <output>.sym.
// Exit code 0 = done, 2 = error (MCXShape counts 2 and up as failure).

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace dvmcc
{
	internal static class Program
	{
		static int Main(string[] args)
		{
			string src = null, output = null;
			bool debug = false;
			for (int i = 0; i < args.Length; i++) {
				if (args[i] == "-c" && i + 1 < args.Length) src = args[++i];
				else if (args[i] == "-o" && i + 1 < args.Length) output = args[++i];
				else if (args[i] == "-g") debug = true;
			}
			if (src == null || output == null) {
				Console.Error.WriteLine("usage: dvmcc [-g] -c source.c -o output");
				return 2;
			}
			try {
				string text = ReadSource(src, new HashSet<string>());
				int start = text.IndexOf("CheckVisibilityRules(long iCondition)", StringComparison.Ordinal);
				int end = start < 0 ? -1 : text.IndexOf("\n}", start, StringComparison.Ordinal);
				text = start < 0 ? "" : end < 0 ? text.Substring(start) : text.Substring(start, end - start);

				StringBuilder vr = new StringBuilder();
				List<string> names = new List<string>();
				TExprEval ee = new TExprEval();
				int rules = 0, errors = 0;
				foreach (Match m in Regex.Matches(text, @"^\s*if\s*\(\s*iCondition\s*==\s*(\d+)\s*\)\s*return\s+(.*);\s*$", RegexOptions.Multiline)) {
					TToken tk = ee.ParseExpr(m.Groups[2].Value);
					foreach (string e in ee.ParseErrors)
						Console.Error.WriteLine(src + ": rule " + m.Groups[1].Value + ": " + e);
					errors += ee.ParseErrors.Count;
					if (ee.ParseErrors.Count > 0)
						continue;
					List<string> code = new List<string>();
					Emit(tk, code, names);
					vr.AppendLine(m.Groups[1].Value + ": " + string.Join(" ", code));
					rules++;
				}
				if (errors > 0)
					return 2;
				File.WriteAllText(output, vr.ToString());
				if (debug)
					File.WriteAllLines(output + ".sym", names);
				Console.WriteLine(src + ": " + rules + " visibility rule(s) written to " + output);
				return 0;
			} catch (Exception e) {
				Console.Error.WriteLine(src + ": " + e.Message);
				return 2;
			}
		}

		// The source with every #include "file" that exists beside it put in its place.
		static string ReadSource(string path, HashSet<string> seen)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string line in File.ReadAllLines(path)) {
				Match m = Regex.Match(line, @"^\s*#\s*include\s+""([^""]+)""");
				if (!m.Success) {
					sb.AppendLine(line);
					continue;
				}
				string inc = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)),
					m.Groups[1].Value.Replace('\\', Path.DirectorySeparatorChar));
				if (File.Exists(inc) && seen.Add(Path.GetFullPath(inc)))
					sb.Append(ReadSource(inc, seen));
			}
			return sb.ToString();
		}

		// Postfix code: operands first, then the operator ("neg" for unary minus) or "name/argc" for a call.
		static void Emit(TToken tk, List<string> code, List<string> names)
		{
			if (tk == null)
				return;
			if (tk.SubTokens != null)
				foreach (TToken t in tk.SubTokens)
					Emit(t, code, names);
			if (tk.Type == TTokenType.tpId && !names.Contains(tk.s))
				names.Add(tk.s);
			if (tk.Type == TTokenType.Str)
				code.Add(tk.ToPlainText());
			else if (tk.Type == TTokenType.Method && tk.s != "")
				code.Add(tk.s + "/" + tk.SubTokens.Count);
			else if (tk.Type == TTokenType.tpOp && tk.s == "-" && tk.SubTokens.Count == 1)
				code.Add("neg");
			else if (tk.s != "")
				code.Add(tk.s);
		}
	}
}
