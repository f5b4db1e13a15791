/*
 * Validation contract pairing a settable MvvmValidation ValidationHelper with IsValidInput, which
 * receives a dialog service and a default alert message.
 */
using MvvmCross.ViewModels;
using LanlaRia.Core.Services.Interfaces;
using MvvmValidation;

namespace CyveVia.Core.ViewModels.Base
{
    public interface IValidationWrapper
    {
        bool IsValidInput(IDialogService _dialogService, 
                          string defaultAlertMessage); 


        ValidationHelper Validator { get; set; }

    }    
}
