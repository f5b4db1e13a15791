/*
 * Declares username and password checks that each return whether input passes and report the
 * failure through a ValidationErrorEnum out parameter.
 */
namespace LanlaRia.Core.Services.Interfaces
{
    public interface IValidationService
    {

        bool IsValidUsername(string username, out ValidationErrorEnum error);
        bool IsPasswordProvided(string password, out ValidationErrorEnum errorMessage);
        bool IsValidPassword(string password, out ValidationErrorEnum error);
    }
}
