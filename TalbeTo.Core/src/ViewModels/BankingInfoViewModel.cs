/*
 * Drives a payout bank-account form for the professional whose id is read from the cache. The
 * constructor registers validation rules, fills the holder-type and account-purpose lists and
 * starts loading any saved account. Each field setter validates its own rule into the shared
 * Helper.Errors dictionary, then re-runs every rule to enable or grey out the save button. Picking
 * individual or business flips two flags that decide which name fields get per-field checks and
 * which payload DoSaveData sends. It also puts a placeholder in the other type's empty names so
 * the full validation can pass. Saving reports its outcome in a toast.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using LanlaRia.Core.Constants;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Payment;
using LanlaRia.Core.Models.Professional;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Services;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.ViewModels.Base;
using CyveVia.Core.Constants;
using CyveVia.Core.Extensions;
using CyveVia.Core.Utils;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.UI;
using MvvmCross.ViewModels;
using MvvmValidation;
using ViewConstants = CyveVia.Core.Constants.ViewConstants;

namespace TalbeTo.Core.ViewModels
{
    public class BankingInfoViewModel : BaseSideMenuViewModel, INavigationBarViewModel, INavigateBackViewModel
    {
        private readonly IProfessionalService _proService;
        private readonly IUserService _userService;
        private readonly IPayoutService _payoutService;
        private readonly IStaticDataService _staticService;

        public string TabTitle => Resources.UiStrings.banking_info;
        public IMvxViewModel ParentViewModel { get; set; }
        public IMvxAsyncCommand NavBarRightActionCommand { get; set; }
        public string ImageFileName => null;
        public string BadgeCounter => null;
        public IMvxAsyncCommand NavigateBackCommand { get; set; }
       
        
        public string BankAccountHolderTypeString => Resources.UiStrings.bank_account_holder_type;
        public string BusinessBankAccountNameString => Resources.UiStrings.business_bank_account_name;
        public string AccountPurposeString => Resources.UiStrings.account_purpose;
        public string AccountNumberString => Resources.UiStrings.account_number;
        public string BranchCodeString => Resources.UiStrings.branch_code;
        
        public string FirstNameString => Resources.UiStrings.first_name_title;
        public string LastNameString => Resources.UiStrings.last_name_title;

        public string BankAccountHolderTypePlaceholder => Resources.UiStrings.bank_account_holder_type_placeholder;
        public string BusinessBankAccountNamePlaceholder => Resources.UiStrings.business_bank_account_name_placeholder;
        public string AccountPurposePlaceholder => Resources.UiStrings.account_purpose_placeholder;
        public string AccountNumberPlaceholder => Resources.UiStrings.account_number_placeholder;
        public string BranchCodePlaceholder => Resources.UiStrings.branch_code_placeholder;
        
        public string FirstNamePlaceholder => Resources.UiStrings.first_name_placeholder;
        public string LastNamePlaceholder => Resources.UiStrings.last_name_placeholder;
        public string LetsAddYourBusinessString => Resources.UiStrings.lets_add_your_business;
        /// <summary>
        /// Label for the navigation bar's right action, which the constructor binds to DoSaveData.
        /// </summary>
        public string NavBarRightText { get; set; } = Resources.UiStrings.save;

        /// <summary>
        /// True only after EnableSaveButton finds no error in a full ValidateAll run over every
        /// registered rule.
        /// </summary>
        private bool _saveButton;
        private MvxColor _saveButtonColor = ViewConstants.ColorCarnation;
        /// <summary>
        /// Stays false, keeping the form hidden, until LoadBankingInfo either reads an account or
        /// gets the not-found error; any other failure leaves it false.
        /// </summary>
        private bool _makePageVisible;
        /// <summary>
        /// HasBankingInfo and DoesNotHaveBankingInfo both start false and are then set as an
        /// opposite pair by LoadBankingInfo and DoSaveData.
        /// </summary>
        private bool _hasBankingInfo;
        private bool _doesNotHaveBankingInfo;

        /// <summary>
        /// These two flags are set together, one true and one false, by BankAccountHolderSelected
        /// and LoadBankingInfo. Before any selection both are false, and DoSaveData then takes the
        /// business branch.
        /// </summary>
        private bool _isIndividualBankAccountHolder;
        private bool _isBusinessBankAccountHolder;
        /// <summary>
        /// Name and number fields start as empty strings rather than null, so the regex rules and
        /// the placeholder checks can read them before any input.
        /// </summary>
        private string _businessName = string.Empty;
        private string _firstName = string.Empty;
        private string _lastName = string.Empty;

        private AccountPurposeType _accountPurposeSelected;
        private BankAccountHolderType _bankAccountHolderSelected;
        
        private string _accountNumber = string.Empty;
        private string _branchCode = string.Empty;
        
        private List<AccountPurposeType> _accountPurposeTypes = new List<AccountPurposeType>();
        private List<BankAccountHolderType> _bankAccountHolderTypes = new List<BankAccountHolderType>();
        
        /// <summary>
        /// Read once from the memory cache in the constructor; _proId keys both the load and the
        /// save request.
        /// </summary>
        private readonly string _userId;
        private readonly string _proId;

        public BankingInfoViewModel(IMvxNavigationService navigationService,
            IMemoryCacheService cacheService,
            IDialogService dialogService, 
            IUserService userService, IProfessionalService proService,
            IStaticDataService staticService,
            IPayoutService payoutService) : base(navigationService,cacheService,dialogService)
        {
            _userId = _cacheService.Get<string>(Keys.UserId);
            _proId = _cacheService.Get<string>(Keys.ProId);
            _proService = proService;
            _payoutService = payoutService;
            _userService = userService;
            _staticService = staticService;
            
            // Ignored while a load or save has IsBusy set, so the page cannot close in the middle
            // of a request.
            NavigateBackCommand = new MvxAsyncCommand(async () =>
            {
                if(IsBusy) return;

                await _navigationService.Close(this);
            });
            NavBarRightActionCommand = new MvxAsyncCommand(DoSaveData);
            // Rules are registered before LoadBankingInfo runs because the setters it calls
            // validate through Helper.Validator.
            AddValidationRules();
            AddDropDownData();
            // Neither this call nor GetProfessional is awaited, so the constructor returns while
            // they are still running.
            LoadBankingInfo();
            _proService.GetProfessional(_proId);
        }

        /// <summary>
        /// Fetches the saved account and copies it into the bindable fields. Each assignment goes
        /// through its setter, so it also validates and refreshes the save button.
        /// </summary>
        private async Task LoadBankingInfo()
        {
            try
            {
                IsBusy = true;
                var result = await _payoutService.GetBankAccount(_proId);

                // The status is upper-cased before it is compared with the Ok resource string. Any
                // other status skips the copy but still shows the page.
                if (result.Status.ToUpper() == Resources.UiStrings.Ok)
                {
                    // A null account id leaves both info flags unchanged, yet the fields below are
                    // still filled from the response.
                    if (result.Message.BankAccountId != null)
                    {
                        HasBankingInfo = true;
                        DoesNotHaveBankingInfo = false;
                    }

                    AccountNumber = result.Message.BankAccountId;
                    BranchCode = result.Message.BranchId;
                    
                    // Account purpose
                    string accountPurpose = result.Message.BankAccountPurpose == "SAVINGS" 
                        ? Resources.UiStrings.savings : Resources.UiStrings.checking;
                    // Only the server value SAVINGS maps to the savings entry; every other value,
                    // including null, shows as checking. The selection is a new object built from
                    // the Description, separate from the instances in AccountPurposeTypes.
                    AccountPurposeSelected= new AccountPurposeType { Description = accountPurpose };
                    
                    // Account holder type
                    if (result.Message.IsBusiness())
                    {
                        // IsBusiness picks the concrete payload type, and the casts below rely on
                        // it. Setting BankAccountHolderSelected also sets these flags and puts
                        // placeholders in the other type's names before the real name is copied
                        // in.
                        IsIndividualBankAccountHolder = false;
                        IsBusinessBankAccountHolder = true;
                        BankAccountHolderSelected = new BankAccountHolderType { Description = Resources.UiStrings.company };
                        BusinessName = ((BusinessPayoutAccountData)result.Message).BusinessName;
                    }
                    else
                    {
                        IsIndividualBankAccountHolder = true;
                        IsBusinessBankAccountHolder = false;
                        BankAccountHolderSelected = new BankAccountHolderType { Description =Resources.UiStrings.individual};
                        FirstName = ((IndividualPayoutAccountData)result.Message).FirstName;
                        LastName = ((IndividualPayoutAccountData)result.Message).LastName;
                    }
                }

                // Reached only on success, where RaiseAllPropertiesChanged refreshes every binding
                // at once.
                MakePageVisible = true;
                IsBusy = false;
                RaiseAllPropertiesChanged();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                var errorResponse = ApiClient.Instance.HandleApiException(e);
                // Only the not-found API error code counts as a normal empty state, and the page
                // is shown with the no-account layout. Any other failure shows a toast and leaves
                // the page hidden.
                if (errorResponse.GetErrorMessage() == "com.elsaria.payout.bankaccount.not.found")
                {
                    HasBankingInfo = false;
                    DoesNotHaveBankingInfo = true;
                    MakePageVisible = true;
                }
                else
                {
                    _dialogService.ShowToast("", "Unable to retrieve bank account information", 16f, 3);
                }
                // IsBusy is cleared on this path too, so the back command works again after a
                // failure.
                IsBusy = false;
            }
        }
        /// <summary>
        /// Builds an individual or business payload from the current fields, then sends it. The
        /// branch follows IsIndividualBankAccountHolder alone, so the placeholder names of the
        /// other holder type are never part of the request.
        /// </summary>
        public async Task DoSaveData()
        {
            var saveBankAccountRequestData = new SaveBankAccountRequestData
            {
                ProId = _proId,
            };

            if (IsIndividualBankAccountHolder)
            {
                PayoutAccountData individualPayoutAccountData = new IndividualPayoutAccountData
                {
                    BankAccountId = AccountNumber,
                    BankAccountPurpose = AccountPurposeSelected.Description.ToUpper(),
                    BranchId = BranchCode,
                    
                    FirstName = FirstName,
                    LastName = LastName,
                    
                };
                saveBankAccountRequestData.PayoutAccountData = individualPayoutAccountData;
            }
            else
            {
                PayoutAccountData businessPayoutAccountData = new BusinessPayoutAccountData
                {
                    BankAccountId = AccountNumber,
                    BankAccountPurpose = AccountPurposeSelected.Description.ToUpper(),
                    BranchId = BranchCode,

                    BusinessName = BusinessName,
                };
                saveBankAccountRequestData.PayoutAccountData = businessPayoutAccountData;
            }

            try
            {
                // IsBusy covers only the network call; on success the info flags switch to the
                // has-account layout.
                IsBusy = true;
                await _payoutService.SaveBankAccount(saveBankAccountRequestData);
                IsBusy = false;
                
                _dialogService.ShowToast("Save successful", "Save successful", 16f, 3);
                
                HasBankingInfo = true;
                DoesNotHaveBankingInfo = false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                var errorResponse = ApiClient.Instance.HandleApiException(e);
                // The formatted API error stays up longer than the success toast (10 against 3).
                // The fields are kept as entered, so the user can correct them and retry.
                _dialogService.ShowToast("Save unsuccessful", errorResponse.GetFormattedString(), 16f, 10, 80);
                IsBusy = false;
            }
        }

        /// <summary>
        /// Fills the two drop-down sources once: purposes in checking, savings order, and holder
        /// types with company before individual. LoadBankingInfo and the holder setter compare by
        /// these same Description strings.
        /// </summary>
        private void AddDropDownData()
        {
            var checking = new AccountPurposeType
            {
                Description = Resources.UiStrings.checking
            };

            var savings = new AccountPurposeType
            {
                Description = Resources.UiStrings.savings
            };

            AccountPurposeTypes.Add(checking);
            AccountPurposeTypes.Add(savings);

            var individual = new BankAccountHolderType
            {
                Description = Resources.UiStrings.individual
            };

            var business = new BankAccountHolderType
            {
                Description = Resources.UiStrings.company
            };

            BankAccountHolderTypes.Add(business);
            BankAccountHolderTypes.Add(individual);
        }
        /// <summary>
        /// Registers every rule on the shared Helper.Validator. Required rules exist for the names
        /// of both holder types at once, which is why the holder setter fills the unused names with
        /// a placeholder.
        /// </summary>
        private void AddValidationRules()
        {
            Helper.Validator.AddRequiredRule(() => BankAccountHolderSelected, Resources.UiStrings.bank_account_holder_type_empty);
            
            Helper.Validator.AddRequiredRule(() => FirstName, Resources.UiStrings.first_name_empty);
            Helper.Validator.AddRequiredRule(() => LastName, Resources.UiStrings.last_name_empty);
            Helper.Validator.AddRequiredRule(() => BusinessName, Resources.UiStrings.business_bank_name_empty);
            
            Helper.Validator.AddRequiredRule(() => AccountPurposeSelected, Resources.UiStrings.account_purpose_empty);
            
            Helper.Validator.AddRequiredRule(() => AccountNumber, Resources.UiStrings.account_number_empty);
            Helper.Validator.AddRequiredRule(() => BranchCode, Resources.UiStrings.branch_code_empty);
            
            Helper.Validator.AddRule(nameof(AccountNumber),
                () =>
                {
                    // Anchored at both ends, so only 4 to 17 digits or dashes pass. The
                    // lookahead rejects values made only of zeros and dashes: "12-3456" passes,
                    // "0000" and "--00" fail.
                    var result = Regex.Matches(AccountNumber, @"^(?![0-]+$)[0-9-]{4,17}$").Count != 0;
                    return RuleResult.Assert(result, Resources.UiStrings.account_number_invalid);
                });
            
            Helper.Validator.AddRule(nameof(BranchCode),
                () =>
                {
                    // Exactly nine digits: "123456789" passes, while "12345678" and "1234-5678"
                    // fail.
                    var result = Regex.Matches(BranchCode, @"^[0-9]{9}$").Count != 0;
                    return RuleResult.Assert(result, Resources.UiStrings.branch_code_invalid);
                });
            
            Helper.Validator.AddRule(nameof(BusinessName),
                () =>
                {
                    // Allows 1 to 90 characters drawn from whitespace, ASCII letters and digits, a
                    // few punctuation marks and the accented Latin ranges U+00C0 to U+024F. An
                    // empty name therefore fails here as well as on the required rule.
                    var result = Regex.Matches(BusinessName, @"^[\sa-zA-Z0-9-.,’&+/:;!\u00C0-\u00FF\u0100-\u017F\u0180-\u024F]{1,90}$").Count != 0;
                    return RuleResult.Assert(result, Resources.UiStrings.business_name_invalid);
                });

        }

        /// <summary>
        /// Runs every registered rule, not just the edited field's, so an invalid field anywhere
        /// keeps the button disabled. It does nothing while Helper.Errors is null.
        /// </summary>
        void EnableSaveButton()
        {
            if (Helper.Errors != null)
            {
                SaveButton = Helper.Validator.ValidateAll().ErrorList.Count == 0;
                SaveButtonColor = SaveButton ? ViewConstants.ColorCarnation : ViewConstants.ColorCarnationDisabled;
            }
        }

        public MvxColor SaveButtonColor
        {
            get { return _saveButtonColor; }
            set
            {
                SetProperty(ref _saveButtonColor, value);
                RaisePropertyChanged (() => SaveButtonColor);
            }
        }
        public bool SaveButton
        {
            get { return _saveButton; }
            set
            {
                SetProperty(ref _saveButton, value);
                RaisePropertyChanged (() => SaveButton);
            }
        }
        public bool MakePageVisible
        {
            get { return _makePageVisible; }
            set
            {
                SetProperty(ref _makePageVisible, value);
                RaisePropertyChanged (() => MakePageVisible);
            }
        }
        public bool HasBankingInfo
        {
            get { return _hasBankingInfo; }
            set
            {
                SetProperty(ref _hasBankingInfo, value);
                RaisePropertyChanged (() => HasBankingInfo);
            }
        }
        public bool DoesNotHaveBankingInfo
        {
            get { return _doesNotHaveBankingInfo; }
            set
            {
                SetProperty(ref _doesNotHaveBankingInfo, value);
                RaisePropertyChanged (() => DoesNotHaveBankingInfo);
            }
        }

        public bool IsIndividualBankAccountHolder
        {
            get { return _isIndividualBankAccountHolder; }
            set
            {
                SetProperty(ref _isIndividualBankAccountHolder, value);
                RaisePropertyChanged (() => IsIndividualBankAccountHolder);
            }
        }
        public bool IsBusinessBankAccountHolder
        {
            get { return _isBusinessBankAccountHolder; }
            set
            {
                SetProperty(ref _isBusinessBankAccountHolder, value);
                RaisePropertyChanged (() => IsBusinessBankAccountHolder);
            }
        }
        
        /// <summary>
        /// Assigns the field directly, without SetProperty, so the save-button check and
        /// notification run even when the value is unchanged. The per-field error entry is updated
        /// only for a business holder, but ValidateAll in EnableSaveButton still checks the name
        /// either way.
        /// </summary>
        public string BusinessName
        {
            get { return _businessName; }
            set
            {
                _businessName = value;
                if (!IsIndividualBankAccountHolder)
                {
#pragma warning disable CS4014
                    ValidationResult results = Helper.Validator.Validate(() => BusinessName);
#pragma warning restore CS4014
                    Helper.Errors = results.AddToObservableDictionary(Helper.Errors,
                        nameof(BusinessName));
                }

                EnableSaveButton();
                RaisePropertyChanged(() => BusinessName);
            }
        }
        /// <summary>
        /// Gets its per-field check only for an individual holder, mirroring BusinessName.
        /// </summary>
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                _firstName = value;
                if (IsIndividualBankAccountHolder)
                {
#pragma warning disable CS4014
                    ValidationResult results = Helper.Validator.Validate(() => FirstName);
#pragma warning restore CS4014
                    Helper.Errors = results.AddToObservableDictionary(Helper.Errors,
                        nameof(FirstName));
                }

                EnableSaveButton();
                RaisePropertyChanged(() => FirstName);
            }
        }
        public string LastName
        {
            get { return _lastName; }
            set
            {
                _lastName = value;
                if (IsIndividualBankAccountHolder)
                {
#pragma warning disable CS4014
                    ValidationResult results = Helper.Validator.Validate(() => LastName);
#pragma warning restore CS4014
                    Helper.Errors = results.AddToObservableDictionary(Helper.Errors,
                        nameof(LastName));
                }

                EnableSaveButton();
                RaisePropertyChanged(() => LastName);
            }
        }
        /// <summary>
        /// Validated on every change whatever the holder type, since both payloads carry the
        /// account number.
        /// </summary>
        public string AccountNumber
        {
            get { return _accountNumber; }
            set
            {
                _accountNumber = value;
#pragma warning disable CS4014
                ValidationResult results = Helper.Validator.Validate(() => AccountNumber);
#pragma warning restore CS4014
                Helper.Errors = results.AddToObservableDictionary(Helper.Errors,
                    nameof(AccountNumber));

                EnableSaveButton();
                RaisePropertyChanged(() => AccountNumber);
            }
        }
        /// <summary>
        /// Like AccountNumber, every change re-checks the nine-digit rule and the save button.
        /// </summary>
        public string BranchCode
        {
            get { return _branchCode; }
            set
            {
                _branchCode = value;
#pragma warning disable CS4014
                ValidationResult results = Helper.Validator.Validate(() => BranchCode);
#pragma warning restore CS4014
                Helper.Errors = results.AddToObservableDictionary(Helper.Errors,
                    nameof(BranchCode));

                EnableSaveButton();
                RaisePropertyChanged(() => BranchCode);
            }
        }
        
        /// <summary>
        /// Replacing the list re-checks the save button. AddDropDownData adds to the existing list
        /// instead, which raises no change notification.
        /// </summary>
        public List<AccountPurposeType> AccountPurposeTypes
        {
            get { return _accountPurposeTypes; }
            set
            {
                SetProperty(ref _accountPurposeTypes, value);
                RaisePropertyChanged(() => AccountPurposeTypes);
                EnableSaveButton();
            }
        }
        public AccountPurposeType AccountPurposeSelected
        {
            get { return _accountPurposeSelected; }
            set
            {
                SetProperty(ref _accountPurposeSelected, value);
#pragma warning disable CS4014
                ValidationResult results = Helper.Validator.Validate(() => AccountPurposeSelected);
#pragma warning restore CS4014
                Helper.Errors = results.AddToObservableDictionary(Helper.Errors,
                    nameof(AccountPurposeSelected));
                RaisePropertyChanged(() => AccountPurposeSelected);
                EnableSaveButton();
            }
        }
        
        public List<BankAccountHolderType> BankAccountHolderTypes
        {
            get { return _bankAccountHolderTypes; }
            set
            {
                SetProperty(ref _bankAccountHolderTypes, value);
                RaisePropertyChanged(() => BankAccountHolderTypes);
                EnableSaveButton();
            }
        }
        /// <summary>
        /// Any Description other than the individual string counts as a business holder. The flags
        /// are set before the placeholder helpers run, so the name setters they call skip the
        /// per-field check for the hidden type.
        /// </summary>
        public BankAccountHolderType BankAccountHolderSelected
        {
            get { return _bankAccountHolderSelected; }
            set
            {
                SetProperty(ref _bankAccountHolderSelected, value);
                
                if (BankAccountHolderSelected.Description == Resources.UiStrings.individual)
                {
                    IsIndividualBankAccountHolder = true;
                    IsBusinessBankAccountHolder = false;
                    AddPlaceholderForIndividual();
                }
                else
                {
                    IsIndividualBankAccountHolder = false;
                    IsBusinessBankAccountHolder = true;
                    AddPlaceholderForBusiness();
                }

#pragma warning disable CS4014
                ValidationResult results = Helper.Validator.Validate(() => BankAccountHolderSelected);
#pragma warning restore CS4014
                Helper.Errors = results.AddToObservableDictionary(Helper.Errors,
                    nameof(BankAccountHolderSelected));
                
                RaisePropertyChanged(() => BankAccountHolderSelected);
                EnableSaveButton();
            }
        }

        /// <summary>
        /// When switching to individual, an empty business name gets the placeholder so it is not
        /// empty when ValidateAll checks its rules. First or last names still holding the
        /// placeholder are emptied so the user sees blank fields, while a real business name typed
        /// earlier is kept.
        /// </summary>
        private void AddPlaceholderForIndividual()
        {
            if (string.IsNullOrEmpty(BusinessName))
            {
                BusinessName = Resources.UiStrings.payout_placeholder;
            }

            if (FirstName == Resources.UiStrings.payout_placeholder)
            {
                FirstName = string.Empty;
            }
            
            if (LastName == Resources.UiStrings.payout_placeholder)
            {
                LastName = string.Empty;
            }
        }
        
        /// <summary>
        /// The mirror for business: the placeholder is removed from the business name and put into
        /// any empty first or last name. Only exact placeholder text is cleared, so real names
        /// typed earlier survive a switch back.
        /// </summary>
        private void AddPlaceholderForBusiness()
        {
            if (BusinessName == Resources.UiStrings.payout_placeholder)
            {
                BusinessName = string.Empty;
            }

            if (string.IsNullOrEmpty(FirstName))
            {
                FirstName = Resources.UiStrings.payout_placeholder;
            }
            
            if (string.IsNullOrEmpty(LastName))
            {
                LastName = Resources.UiStrings.payout_placeholder;
            }
        }

    }
}
