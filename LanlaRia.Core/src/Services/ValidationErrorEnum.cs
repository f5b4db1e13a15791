/*
 * Lists the outcomes of password and email validation.
 */
namespace LanlaRia.Core.Services
{
	/// <summary>
	/// NoError comes first, so it has the value 0 and is the default of this enum.
	/// </summary>
	public enum ValidationErrorEnum
	{
		NoError,
		PasswordEmpty,
		PasswordInvalid,
		EmailEmpty,
		EmailInvalid
	}
}
