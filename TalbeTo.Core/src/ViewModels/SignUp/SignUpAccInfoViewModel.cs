/*
 * Collects the account fields of sign-up into a SignUpRequestData and gates the continue button on
 * validation. Each field setter stores its value and validates only that field. It then merges the
 * result into Helper.Errors and calls EnableContiueButton, which re-runs every rule to set the
 * button's state and colour. The constructor registers the rules before any setter can run and
 * starts the static data loads. Continuing passes the request to SignUpProInfoViewModel and waits
 * for its result.
 */
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Resources;
using CyveVia.Core.Constants;
using CyveVia.Core.Extensions;
using CyveVia.Core.Messages;
using CyveVia.Core.ViewModels.Base;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.UI;
using MvvmValidation;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace TalbeTo.Core.ViewModels.SignUp
{
    public class SignUpAccInfoViewModel : BaseViewModel
    {
        public string StringNext => UiStrings.next;
        public IMvxCommand SignUpProInfoViewCommand { get; private set; }
        public IMvxCommand ShowLoginViewModelCommand { get; private set; }
        public IMvxCommand CloseCommand { get; private set; }
        private readonly IMvxNavigationService _navigationService;
        public readonly string StringFirstName = UiStrings.first_name;
        public readonly string StringLastName = UiStrings.last_name;
        public readonly string StringEmailAddress = CyveVia.Core.Resources.UiStrings.EmailAddress;
        public readonly string StringPassword = CyveVia.Core.Resources.UiStrings.Password;
        public readonly string StringConfirmPassword = TalbeTo.Core.Resources.UiStrings.confirm_password;
        public readonly string StringTitle = UiStrings.account_info_title;

        private IStaticDataService _staticService = null;

        private string _confirmPassword = string.Empty;
        private bool _continueButton = false;
        private MvxColor _continueButtonColor = ViewConstants.ColorCarnationDisabled;
        private SignUpRequestData _signUpRequest;

        public SignUpRequestData SignUpRequest
        {
            get
            {
                return _signUpRequest;
            }
            set
            {
                _signUpRequest = value;
                RaisePropertyChanged(() => SignUpRequest);
            }
        }

        public SignUpAccInfoViewModel(IMvxNavigationService navigationService)
        {
            // The request must exist before any setter runs, since every field property except
            // ConfirmPassword reads and writes through it.
            _signUpRequest = new SignUpRequestData();
            AddValidationRules();
            _navigationService = navigationService;
            SignUpProInfoViewCommand = new MvxAsyncCommand(RenderSignUpProInfo);
            ShowLoginViewModelCommand = new MvxAsyncCommand(async () =>
            {
                IsNavigating = true;
                await _navigationService.Navigate<LoginViewModel>();
            });
            CloseCommand = new MvxCommand(DoCloseCommand);
            // The three static data loads start at construction, ahead of the later sign-up steps.
            // Their return values are not used in this class.
            _staticService = Mvx.IoCProvider.Resolve<IStaticDataService>();
            _staticService.GetAllUsStates();
            _staticService.GetAllProviderTypes();
            _staticService.GetAllCategories();
        }

        private void DoCloseCommand()
        {
            _navigationService.Close(this);
        }

        private async Task RenderSignUpProInfo()
        {
            IsNavigating = true;
            // The request becomes the next step's parameter, and the awaited result arrives when
            // that step closes.
            var result = await _navigationService.Navigate<SignUpProInfoViewModel, AddressData, AddressData>(_signUpRequest);
            IsNavigating = false;

            // The request is replaced only when the result's runtime type is exactly
            // SignUpRequestData. A null result or any other type, subclasses included, keeps the
            // current request.
            if (result != null && (result.GetType() == typeof(SignUpRequestData)))
            {
                _signUpRequest = (SignUpRequestData)result;
            }
        }

        public string FirstName
        {
            get
            {
                return _signUpRequest.FirstName;
            }
            set
            {
                _signUpRequest.FirstName = value;
                // Only this field's rules run here, and the result is merged into Helper.Errors
                // under the key "FirstName".
                var res = Helper.Validator.Validate(() => FirstName);
                Helper.Errors = res.AddToObservableDictionary(Helper.Errors, "FirstName");
                EnableContiueButton();
            }
        }


        public string LastName {
            get
            {
                return _signUpRequest.LastName;
            }
            set
            {
                _signUpRequest.LastName = value;
                var res = Helper.Validator.Validate(() => LastName);
                Helper.Errors = res.AddToObservableDictionary(Helper.Errors, "LastName");
                EnableContiueButton();
            }
        }

        public string Email
        {
            get
            {
                return _signUpRequest.Email;
            }
            set
            {
                _signUpRequest.Email = value;
                var res = Helper.Validator.Validate(() => Email);
                Helper.Errors = res.AddToObservableDictionary(Helper.Errors, "Email");
                EnableContiueButton();
            }
        }

        public string Password
        {
            get
            {
                return _signUpRequest.Password;
            }
            set
            {
                _signUpRequest.Password = value;
                var res = Helper.Validator.Validate(() => Password);
                Helper.Errors = res.AddToObservableDictionary(Helper.Errors, "Password");
                EnableContiueButton();
            }
        }

        public string ConfirmPassword
        {
            get { return _confirmPassword; }
            set
            {
                SetProperty(ref _confirmPassword, value);
                var res = Helper.Validator.Validate(() => ConfirmPassword);
                Helper.Errors = res.AddToObservableDictionary(Helper.Errors, "ConfirmPassword");
                EnableContiueButton();
            }
        }

        public bool ContinueButton
        {
            get
            {
                return _continueButton;
            }
            set
            {
                SetProperty(ref _continueButton, value);
                RaisePropertyChanged(() => ContinueButton);
            }
        }

        private void AddValidationRules()
        {
            Helper.Validator.AddRequiredRule(() => FirstName, UiStrings.what_is_your_name);
            Helper.Validator.AddRequiredRule(() => LastName, UiStrings.what_is_your_last_name);
            Helper.Validator.AddRequiredRule(() => Email, UiStrings.what_is_your_email);
            Helper.Validator.AddRule(nameof(Email),
                () => RuleResult.Assert(Regex.Matches(Email, @"^(([^<>()[\]\.,;:\s@\""]+(\.[^<>()[\]\.,;:\s@\""]+)*)|(\"".+\""))@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+[a-zA-Z]{2,}))$")
                    .Count != 0, CyveVia.Core.Resources.UiStrings.enter_valid_email));

            Helper.Validator.AddRequiredRule(() => Password, TalbeTo.Core.Resources.UiStrings.password_required);
            // Needs at least one digit, one lowercase letter and one uppercase letter, with a
            // total length of 8 to 15. For example, Passw0rd passes, while passw0rd fails for
            // lacking an uppercase letter.
            Helper.Validator.AddRule(nameof(Password),
                () => RuleResult.Assert(Regex.Matches(Password, @"^(?=.*\d)(?=.*[a-z])(?=.*[A-Z]).{8,15}$")
                    .Count != 0, UiStrings.password_example));

            Helper.Validator.AddRequiredRule(() => ConfirmPassword, TalbeTo.Core.Resources.UiStrings.confirm_password_required);
            // The confirmation gets the same strength rule as well as the equality rule below, so
            // both a weak value and a mismatch can be reported.
            Helper.Validator.AddRule(nameof(ConfirmPassword),
                () => RuleResult.Assert(Regex.Matches(ConfirmPassword, @"^(?=.*\d)(?=.*[a-z])(?=.*[A-Z]).{8,15}$")
                    .Count != 0, UiStrings.password_example));

            // ConfirmPassword starts as an empty string, and the rule compares it with whatever
            // Password holds at validation time.
            Helper.Validator.AddRule(nameof(ConfirmPassword),
                () => RuleResult.Assert(ConfirmPassword.Equals(Password), UiStrings.password_does_not_match));
        }

        private void EnableContiueButton()
        {
            // Both checks are needed. Helper.Errors holds only per-field results, while
            // ValidateAll re-runs every rule. So untouched required fields keep the button off. A
            // later Password edit that breaks the match also disables it, even though only
            // Password's rules ran in that setter.
            ContinueButton = (Helper.Errors.Count == 0 && Helper.Validator.ValidateAll().ErrorList.Count == 0);
            ContinueButtonColor = ContinueButton ? ViewConstants.ColorCarnation : ViewConstants.ColorCarnationDisabled;
        }

        public MvxColor ContinueButtonColor
        {
            get
            {
                return _continueButtonColor;
            }
            set
            {
                SetProperty(ref _continueButtonColor, value);
                RaisePropertyChanged(() => ContinueButtonColor);
            }
        }
    }
}
