// Stand-in for the MCX-C compiler dvmcc: only the members MCXShape calls.

namespace dvmcc
{
	/// <summary>
	/// Kinds of error recorded in TExprEval.ParseErrors.
	/// </summary>
	public enum TParseErrorType
	{
		SyntaxError,
		EvaluationError
	}
}
