/*
 * Lets the signed-in user change their password. Each edit to either password field runs that
 * field's validation rules and stores the errors in Helper.Errors. The field then recomputes
 * SaveButton and its colour. The navigation-bar action sends both passwords to the user service
 * and shows the outcome in an alert. The validation rules are registered in the constructor, and
 * every property setter depends on them being in place.
 */
using LanlaRia.Core.Models.User;
using TalbeTo.Core.Resources;
using CyveVia.Core.Constants;
using CyveVia.Core.Extensions;
using CyveVia.Core.ViewModels.Base;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Services.Interfaces;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.UI;
using MvvmValidation;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.ViewModels;

namespace TalbeTo.Core.ViewModels.ChangePassword
{
    /// <summary>
    /// Changes the signed-in user's password; the parameter passed in is kept as the user id.
    /// </summary>
    public class ChangePasswordViewModel : BaseViewModel<string>
    {
        private string _userId;
        public readonly IDialogService _dialogService;

        public readonly string StringCurrentPassword = "Current Password";
        public readonly string StringNewPassword = "New Password";
        private readonly IMvxNavigationService _navigationService;
        private readonly IUserService _userService;

        public string TabTitle => "Change Password";

        public ICommand CloseCommand { get; private set; }

        public IMvxAsyncCommand NavBarRightActionCommand { get; private set; }
        public string NavBarRightText { get; set; } = "Save";

        private string _currentPassword = string.Empty;
        public string CurrentPassword
        {
            get => _currentPassword;
            set
            {
                // Each change revalidates only this field, records its errors under its name, then
                // recomputes whether Save is allowed.
                SetProperty(ref _currentPassword, value);
                ValidationResult validationResult = Helper.Validator.Validate(() => CurrentPassword);
                Helper.Errors = validationResult.AddToObservableDictionary(Helper.Errors, nameof(CurrentPassword));
                EnableSaveButton();
            }
        }

        private string _newPassword = string.Empty;
        public string NewPassword
        {
            get => _newPassword;
            set
            {
                SetProperty(ref _newPassword, value);
                // This field's validation does not re-check CurrentPassword, but the ValidateAll
                // call inside EnableSaveButton checks both fields before Save is enabled.
                ValidationResult validationResult = Helper.Validator.Validate(() => NewPassword);
                Helper.Errors = validationResult.AddToObservableDictionary(Helper.Errors, nameof(NewPassword));
                EnableSaveButton();
            }
        }

        private bool _saveButton;
        public bool SaveButton
        {
            get => _saveButton;
            set
            {
                SetProperty(ref _saveButton, value);
                // SetProperty already raises the change when the value differs, so this line sends
                // a second notification and also sends one when the value is unchanged.
                RaisePropertyChanged(() => SaveButton);
            }
        }

        /// <summary>
        /// Starts disabled to match the default false of _saveButton, so the button looks off until
        /// both fields pass.
        /// </summary>
        private MvxColor _saveButtonColor = ViewConstants.ColorCarnationDisabled;
        public MvxColor SaveButtonColor
        {
            get => _saveButtonColor;
            set
            {
                SetProperty(ref _saveButtonColor, value);
                RaisePropertyChanged(() => SaveButtonColor);
            }
        }
        
    
        public ChangePasswordViewModel(IMvxNavigationService navigationService, IDialogService dialogService, IUserService userService)
        {
            _navigationService = navigationService;
            _dialogService = dialogService;
            _userService = userService;
            
            CloseCommand = new MvxAsyncCommand(DoClose);
            NavBarRightActionCommand = new MvxAsyncCommand(SaveData);
            
            // Must run before any binding sets CurrentPassword or NewPassword, because their
            // setters call Validate and ValidateAll against these rules.
            AddValidationRules();
        }

        /// <summary>
        /// IsBusy is reset in both branches, so the spinner clears on success and on failure.
        /// </summary>
        public async Task SaveData()
        {
            IsBusy = true;
            try
            {
                var result = await _userService.ChangePassword(new ChangePasswordRequestData(currentPassword: CurrentPassword, newPassword: NewPassword));
                _dialogService.Alert("Thank You", "Your password has been changed", "Ok");
                IsBusy = false;
            }
            catch (Exception ex)
            {
                // Any exception thrown by the change-password call is handed to the API client
                // handler, and the resulting error message becomes the alert text.
                ErrorResponse errorResponse = ApiClient.Instance.HandleApiException(ex);
                _dialogService.Alert("Invalid details entered", errorResponse.GetErrorMessage(), "Ok");
                IsBusy = false;
            }
        }

        private void AddValidationRules()
        {
            //All Text
            Helper.Validator.AddRequiredRule(() => CurrentPassword, UiStrings.current_password_empty);
            // Requires 8 to 15 characters with at least one digit, one lowercase and one uppercase
            // letter; for example Abcdefg1 passes and abcdefg1 fails.
            Helper.Validator.AddRule(nameof(CurrentPassword),
                () => RuleResult.Assert(
                    Regex.Matches(CurrentPassword, "^(?=.*\\d)(?=.*[a-z])(?=.*[A-Z]).{8,15}$").Count != 0,
                    UiStrings.password_example)
            );

            Helper.Validator.AddRequiredRule(() => NewPassword, UiStrings.new_password_empty);
            // Uses the same pattern as the current password, so a 16-character value such as
            // Abcdefghijklmno1 fails the length limit. An empty value fails both the required rule
            // and this pattern.
            Helper.Validator.AddRule(nameof(NewPassword),
                () => RuleResult.Assert(
                    Regex.Matches(NewPassword, "^(?=.*\\d)(?=.*[a-z])(?=.*[A-Z]).{8,15}$").Count != 0,
                    UiStrings.password_example)
            );
        }
        private void EnableSaveButton()
        {
            // Save is enabled only when both the stored per-field errors and a full validation
            // pass are empty, so an untouched field still blocks it.
            SaveButton = !(Helper.Errors.Count != 0 || Helper.Validator.ValidateAll().ErrorList.Count != 0);
            // The colour always follows the flag: carnation when Save is allowed, the disabled
            // shade otherwise.
            SaveButtonColor = SaveButton ? ViewConstants.ColorCarnation : ViewConstants.ColorCarnationDisabled;
        }

        public override void Prepare(string parameter)
        {
            _userId = parameter;
        }

        private async Task DoClose()
        {
            // Closes without saving, so any typed passwords are dropped.
            await _navigationService.Close(this);
        }
    }
}
