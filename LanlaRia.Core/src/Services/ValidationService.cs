using System.Text.RegularExpressions;
using LanlaRia.Core.Constants;
using LanlaRia.Core.Services.Interfaces;

namespace LanlaRia.Core.Services
{
    /// <summary>
    /// Checks sign-in input against the patterns in ViewConstants.
    /// </summary>
    public class ValidationService : IValidationService
    {
        public bool IsValidUsername(string username, out ValidationErrorEnum error)
        {
            error = string.IsNullOrEmpty(username) ? ValidationErrorEnum.EmailEmpty
                : Regex.IsMatch(username, ViewConstants.Email_RegexPattern) ? ValidationErrorEnum.NoError
                : ValidationErrorEnum.EmailInvalid;
            return error == ValidationErrorEnum.NoError;
        }

        public bool IsPasswordProvided(string password, out ValidationErrorEnum errorMessage)
        {
            errorMessage = string.IsNullOrEmpty(password) ? ValidationErrorEnum.PasswordEmpty : ValidationErrorEnum.NoError;
            return errorMessage == ValidationErrorEnum.NoError;
        }

        public bool IsValidPassword(string password, out ValidationErrorEnum error)
        {
            error = string.IsNullOrEmpty(password) ? ValidationErrorEnum.PasswordEmpty
                : Regex.IsMatch(password, ViewConstants.Password_RegexPattern) ? ValidationErrorEnum.NoError
                : ValidationErrorEnum.PasswordInvalid;
            return error == ValidationErrorEnum.NoError;
        }
    }
}
