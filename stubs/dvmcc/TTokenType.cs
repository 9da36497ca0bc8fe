// Stand-in for the MCX-C compiler dvmcc: only the members MCXShape calls.

namespace dvmcc
{
	/// <summary>
	/// Kinds of token. ParseExpr gives names as tpId and operators as tpOp; evaluation sees both
	/// as Method. Calls and parenthesised groups (name "") are Method in both.
	/// </summary>
	public enum TTokenType
	{
		tpId,
		tpOp,
		Int,
		Real,
		Str,
		Method
	}
}
