/*
 * Runs every rule in a ValidationHelper, and when any fails, shows an alert that lists the failure
 * texts and reports false.
 */
using LanlaRia.Core.Services.Interfaces;

using CyveVia.Core.Resources;
using MvvmValidation;

namespace CyveVia.Core.ViewModels.Base
{
    public class ValidationWrapper : IValidationWrapper
    {
        ValidationHelper _Validator;
        public ValidationHelper Validator
        {
            get
            {
                return _Validator;
            }
            set
            {
                _Validator = value;
            }
        }
        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through an
        /// IValidationWrapper reference.
        /// </summary>
        bool IValidationWrapper.IsValidInput(IDialogService _dialogService, string defaultAlertMessage)
        {
            var result = Validator.ValidateAll();

            if (!result.IsValid)
            {
                ValidationErrorCollection errors = result.ErrorList;

                string detailMsgString = "";

                foreach (ValidationError v in errors)
                {
                    // Each error text gets a newline before it, so the message begins with a
                    // newline.
                    detailMsgString += "\n" + v.ErrorText;
                }

                // The default message is used only when the collected text is empty.
                detailMsgString = detailMsgString.Length == 0 ? defaultAlertMessage : detailMsgString;

                // With no dialog service, no alert is shown, but the result is still false.
                if (_dialogService != null)
                {
                    _dialogService.Alert(UiStrings.Login_failed, detailMsgString, UiStrings.Ok);
                }

                return false;
            }

            return true;
        }

        public ValidationWrapper()
        {
            this._Validator = new ValidationHelper();

        }

    }

}
