/*
 * Derives from each parameter's visibility expression the application modes in which it can be
 * visible, and stores them in the parameter's EDFAppMode. UpdateAppMode evaluates the expression
 * with TAppModeEval. That evaluator turns comparisons on the application-mode variable into
 * AppModeRange bit masks and combines them through !, && and ||. The resulting mask is then
 * written out as a ';'-separated mode list. Calling UpdateAppMode without a parameter reprocesses
 * every variable.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using dvmcc;

namespace MCXShape
{
	class AutoAssignAppModes
	{
		class AppModeRange
		{
			/// <summary>
			/// Bit i-1 set means application mode i is included, so v = 5 covers modes 1 and 3.
			/// </summary>
			public long v;
			/// <summary>
			/// Cleared when a non-constant operand that is not a mode test took part; ! then yields
			/// all modes instead of complementing the mask.
			/// </summary>
			public bool exact = true;

			public AppModeRange(long x) {
				v = x;
			}

			/// <summary>
			/// Lists the set bits as modes 1..63, e.g. v = 5 gives "AM: 1;3"; all 63 bits set, or a
			/// mask of zero, prints "*".
			/// </summary>
			public override string ToString()
			{
				long x = v;
				string s = "";
				if (x != 0) {
					bool all = true;
					for (int i = 1; i <= 63; i++) {
						if ((x & 1) != 0) s += i + ";"; else all = false;
						x >>= 1;
					}
					if (all)
						s = "*";
					else
						s = s.Remove(s.Length - 1);
				} else {
					s = "*";
				}
				return "AM: " + s;
			}
		}

		class TAppModeEval : TExprEval
		{
			public string AppMode;

			/// <summary>
			/// The app-mode variable evaluates to its own name string, which the comparison
			/// branches recognise, and any other identifier evaluates to 0. Both mark the
			/// expression non-constant; operators return false and go on to the operator handling.
			/// </summary>
			public override bool EvaluateUserMeth(TToken tk, string cMeth, object[] parlst, out object ret)
			{
				ret = null;
				
				if (cMeth == AppMode) {
					ret = AppMode;
					ConstantExpr = false;
				} else if (Char.IsLetter(cMeth[0])) {
					ret = 0;
					ConstantExpr = false;
				}
				
				return ret != null;
			}

			protected override object EvaluateAll(ref TToken tk)
			{
				object v = null;
				
				if (tk == null)
					v = null;
				
				else if (tk.Type == TTokenType.Real)
					v = tk.GetDouble();
				
				else if (tk.Type == TTokenType.Int) 
					v = (int) tk.GetInt64();
				
				else if (tk.IsString())
					v = tk.GetString();

				else if (tk.Type == TTokenType.Method) {
					bool[] c = new bool[tk.SubTokens.Count];
					object[] p = new object[tk.SubTokens.Count];
					bool cexpr = true;
					// Each argument is evaluated with ConstantExpr reset, so c[i] records whether
					// that argument alone is constant. If all are constant, the base evaluator
					// computes an ordinary value.
					for (int i = 0; i < tk.SubTokens.Count; i++) {
						TToken t = tk.SubTokens[i];
						ConstantExpr = true;
						p[i] = EvaluateAll(ref t);
						c[i] = ConstantExpr;
						if (!ConstantExpr)
							cexpr = false;
					}
					ConstantExpr = cexpr;
					if (cexpr) {
						return base.EvaluateAll(ref tk);
					}

					try {
						if (tk.s == "" && p.Length > 0) {
							v = p[p.Length - 1];
						} else if (EvaluateUserMeth(tk, tk.s, p, out v)) {
						} else {
							for (int i = 0; i < p.Length; i++)
								if (p[i] != null)
									TranslateToStandardType(ref p[i]);

							if (tk.s == "!" && p.Length >= 1) {
								if (p[0] is AppModeRange && ((AppModeRange) p[0]).exact) {
									v = new AppModeRange(~((AppModeRange) p[0]).v);
								} else if (p[0] is AppModeRange) {
									v = new AppModeRange(-1) { exact = false };
								} else {
									v = base.EvaluateAll(ref tk);
								}
							} else if (tk.s == "&&" && p.Length >= 2) {
								// Starts from all modes. A constant 0 operand empties the mask and
								// any other constant leaves it unchanged. A non-constant operand
								// that is not a mode test keeps the mask but marks it inexact.
								long x = -1;
								bool ex = true;
								if (p[0] is AppModeRange) {
									x = ((AppModeRange) p[0]).v;
									ex = ((AppModeRange) p[0]).exact;
								} else if (c[0] && GetInt(p[0]) == 0) {
									x = 0;
								} else if (!c[0]) {
									ex = false;
								}
								if (p[1] is AppModeRange) {
									x &= ((AppModeRange) p[1]).v;
									ex &= ((AppModeRange) p[1]).exact;
								} else if (c[1] && GetInt(p[1]) == 0) {
									x = 0;
								} else if (!c[1]) {
									ex = false;
								}
								v = new AppModeRange(x) { exact = ex };
							} else if (tk.s == "||" && p.Length >= 2) {
								// A constant 1 operand makes the whole result constant 1, meaning
								// all modes. A constant 0 adds nothing, and any other non-range
								// operand widens the mask to all modes, marked inexact.
								long x = 0;
								bool ex = true;
								if (p[0] is AppModeRange) {
									x = ((AppModeRange) p[0]).v;
									ex = ((AppModeRange) p[0]).exact;
								} else {
									if (c[0] && GetInt(p[0]) == 1) {
										ConstantExpr = true;
										v = 1; //All app modes
										return v;
									}
									if (c[0] && GetInt(p[0]) == 0) {
										x = 0;
									} else {
										x = -1;
										ex = false;
									}
								}
								if (p[1] is AppModeRange) {
									x |= ((AppModeRange) p[1]).v;
									ex &= ((AppModeRange) p[1]).exact;
								} else {
									if (c[1] && GetInt(p[1]) == 1) {
										ConstantExpr = true;
										v = 1;
										return v;
									}
									if (!(c[1] && GetInt(p[1]) == 0)) {
										x = -1;
										ex = false;
									}
								}
								v = new AppModeRange(x) { exact = ex };
							} else if (tk.s == ">" && p.Length >= 2) {
								// Only the mode variable on the left with a constant right side
								// becomes a mask. The object-to-string == compares references, so
								// it matches the very string returned by EvaluateUserMeth. E.g.
								// AppMode > 2 sets bits 2..63, meaning modes 3 and up.
								if (p[0] == AppMode && c[1]) {
									int n = Math.Max(0, GetInt(p[1]));
									long x = 0;
									for (int b = n; b <= 63; b++) x |= ((Int64) 1) << b;
									v = new AppModeRange(x);
								} else {
									v = base.EvaluateAll(ref tk);
								}
							} else if (tk.s == ">=" && p.Length >= 2) {
								if (p[0] == AppMode && c[1]) {
									int n = Math.Max(0, GetInt(p[1]) - 1);
									long x = 0;
									for (int b = n; b <= 63; b++) x |= ((Int64) 1) << b;
									v = new AppModeRange(x);
								} else {
									v = base.EvaluateAll(ref tk);
								}
							} else if (tk.s == "<" && p.Length >= 2) {
								// AppMode < 3 sets bits 0..1 (modes 1 and 2), while AppMode <= 3
								// below sets bits 0..2 (modes 1 to 3).
								if (p[0] == AppMode && c[1]) {
									int n = Math.Min(63, GetInt(p[1]) - 1);
									long x = 0;
									for (int b = 0; b < n; b++) x |= ((Int64) 1) << b;
									v = new AppModeRange(x);
								} else {
									v = base.EvaluateAll(ref tk);
								}
							} else if (tk.s == "<=" && p.Length >= 2) {
								if (p[0] == AppMode && c[1]) {
									int n = Math.Min(63, GetInt(p[1]) - 1);
									long x = 0;
									for (int b = 0; b <= n; b++) x |= ((Int64) 1) << b;
									v = new AppModeRange(x);
								} else {
									v = base.EvaluateAll(ref tk);
								}
							} else if (tk.s == "==" && p.Length >= 2) {
								int n = -1;
								if (p[0] == AppMode && c[1]) {
									n = GetInt(p[1]);
								}
								// Equality selects a single mode only for values 1..63; any other
								// value falls back to the base evaluator. The != branch
								// complements that one bit.
								if (n >= 1 && n <= 63) {
									v = new AppModeRange(((Int64) 1) << (n - 1));
								} else {
									v = base.EvaluateAll(ref tk);
								}
							} else if (tk.s == "!=" && p.Length >= 2) {
								int n = -1;
								if (p[0] == AppMode && c[1]) {
									n = GetInt(p[1]);
								}
								if (n >= 1 && n <= 63) {
									v = new AppModeRange(~(((Int64) 1) << (n - 1)));
								} else {
									v = base.EvaluateAll(ref tk);
								}
							} else {
								v = base.EvaluateAll(ref tk);
							}
						}
					} catch (Exception e) {
						// A failed evaluation returns the exception message, which UpdateAppMode
						// treats like any other non-range result.
						v = e.Message;
					}
				} else {
					AddParseError(TParseErrorType.EvaluationError, "Syntax error.", tk);
				}

				return v;
			}
		}

		/// <summary>
		/// Returns true when EDFAppMode was changed. With no parameter given, every variable from
		/// GetAllVars is updated, and the result is true if any of them changed.
		/// </summary>
		internal static bool UpdateAppMode(ShapeInterface_v2 mcxs, Parameter p = null)
		{
			//Ritorna true in caso la visibilità sia stata modificata.

			bool Changed = false;
			
			if (p == null) {
				//Se nessun parametro è specificato (significa che è stato modificato il nome della variabile AppModeVar, p.es. perché è stato caricato uno shape diverso), allora
				//ricorsivamente chiama questa funzione per aggiornare tutti i parametri.

				List<TUIMenuItem> l = mcxs.GetAllVars();

				//Non posso chiamare direttamente mcxs.GetAllVars().ForEach() perchè in questo modo l'interpretazione dei params (se C#4.0 o versioni precedenti) risulterebbe ambigua.

				foreach (TUIMenuItem x in l) {
					if (UpdateAppMode(mcxs, x.Param)) Changed = true;
				}

				return Changed;
			}
			
			// Riassegno solo se devo fare qualcosa

			TAppModeEval eval = new TAppModeEval();
			eval.AppMode = mcxs.ApplicationModeVariable;
			TUIMenuItem m = mcxs.GetItemByName(eval.AppMode);

			// If the app-mode variable is unnamed or not found in the shape, nothing is changed,
			// not even an existing EDFAppMode.
			if (m == null || string.IsNullOrEmpty(eval.AppMode))
				return false;

			// An empty visibility rule means no mode restriction, so any stored mode list is
			// cleared.
			if (string.IsNullOrEmpty(p.Visibility)) {
				
				if (!string.IsNullOrEmpty(p.EDFAppMode)) {
					p.EDFAppMode = null;
					return true;
				}
				return false;
			}

			int max = (int) m.Max;
			object r = eval.EvaluateExpr(p.Visibility);
			
			string newAM;
			if (eval.ParseErrors.Count <= 0 && r is AppModeRange) {
				long x = ((AppModeRange) r).v;
				string s = "";
				bool all = true;
				// Only modes 1..max are written, e.g. max 4 with mask 0b0101 gives "1;3". All
				// modes covered gives null (no restriction), and none covered gives ";".
				for (int i = 1; i <= max; i++) {
					if ((x & 1) != 0) {
						s += i + ";";
					} else {
						all = false;
					}
					x >>= 1;
				}
				if (all)
					newAM = null;
				else if (s.Length == 0)
					newAM = ";";
				else
					newAM = s.Substring(0, s.Length - 1);
			} else {
				// A constant, an error text or a parse failure all leave the parameter with no
				// mode restriction.
				newAM = null;
			}

			if (newAM != p.EDFAppMode) {
				p.EDFAppMode = newAM;
				return true;
			}

			return false;
		}
	}
}
