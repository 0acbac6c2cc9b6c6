namespace Raldator.ClientLibUtils
{
	/// <summary>
	/// Checks the text typed into a FenveviaInputBox: "" means valid, any other answer is the
	/// error shown to the user.
	/// </summary>
	public delegate string InputBoxValidation(string _sText);
}
