/*
 * Collects and checks a card holder's name and a US billing address, then submits them with the
 * payment detail request passed in on navigation. The constructor registers required-field rules
 * and fills the state dropdown, so Prepare can later look up a saved state and pre-fill every
 * field when the incoming request already has a city. Each field setter checks that field, merges
 * the result into Helper.Errors and recomputes whether the order button is enabled. Saving copies
 * the fields into the shared request and picks one of three flows (plan change, profile update or
 * premium signup); each flow throws on a non-OK status, so a single catch block reports every
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanlaRia.Core.Constants;
using LanlaRia.Core.Models.Payment;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Services.Interfaces;
using LanlaRia.Core.Utils;
using TalbeTo.Core.Messages;
using TalbeTo.Core.Resources;
using TalbeTo.Core.ViewModels.Base;
using CyveVia.Core.Constants;
using CyveVia.Core.Extensions;
using CyveVia.Core.ViewModels.Base;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.UI;
using MvvmValidation;
using ViewConstants = CyveVia.Core.Constants.ViewConstants;

namespace TalbeTo.Core.ViewModels.SignUp
{
   public class BillingAddressViewModel : BaseViewModel<HkPaymentDetail, HkPaymentDetail>
   {
      /// <summary>
      /// Set only by Prepare, when the incoming request already carries a billing city; it sends
      /// saving to UpdateProfileFlow unless IsPlanChange is set.
      /// </summary>
      private bool _isUpdate;

      private readonly IMvxNavigationService _navigationService;
      public readonly IDialogService _dialogService;
      public readonly IPaymentService _paymentService;
      private readonly IStaticDataService _staticService;
      private readonly IMemoryCacheService _cacheService;

      public readonly IMvxMessenger _messenger;
      private IMvxCommand _orderButtonCommand;
      private PaymentDetailRequestData _paymentDetailRequest;
      /// <summary>
      /// Dropdown items are key and display-name pairs; index 0 is the placeholder whose key is
      /// UiStrings.Zero.
      /// </summary>
      private List<ElsariaTuple<string, string>> _state;
      private Tuple<string, string> _stateSelected;

      private bool _upgradeNavigation;

      public IMvxCommand CloseCommand { get; private set; }

      /// <summary>
      /// Localized labels for binding, read once when the view model is created.
      /// </summary>
      public readonly string StringTitle = UiStrings.billing_address_title;
      public readonly string StringCardHolderName = UiStrings.card_holder_name;
      public readonly string StringBillingStreetAddress = UiStrings.billing_street_address;
      public readonly string StringCity = UiStrings.city;
      public readonly string StringZipCode = UiStrings.zip_code;
      public readonly string StringState = UiStrings.state;

      public BillingAddressViewModel(IMvxNavigationService navigationService, IDialogService dialogService, IPaymentService paymentService, IMemoryCacheService cacheService, IMvxMessenger messenger)
      {
         _navigationService = navigationService;
         _dialogService = dialogService;
         _paymentService = paymentService;
         _cacheService = cacheService;
         _messenger = messenger;
         SavePaymentDetailToServerCommand = new MvxAsyncCommand(SavePaymentDetailToServer);
         AddValidationRules();
         // Resolved from the IoC container rather than injected, and it must be assigned before
         // LoadDropdownsAsync, which reads it on the next line.
         _staticService = Mvx.IoCProvider.Resolve<IStaticDataService>();
         // Runs synchronously despite its name, so State is filled before MvvmCross calls Prepare,
         // which searches that list.
         LoadDropdownsAsync();
         CloseCommand = new MvxAsyncCommand(Close);
      }

      #region Variables

      public PaymentDetailRequestData PaymentDetailRequest
      {
         get => _paymentDetailRequest;
         set
         {
            _paymentDetailRequest = value;
            RaisePropertyChanged(() => PaymentDetailRequest);
         }
      }

      private string _cardHolderName = string.Empty;

      public string CardHolderName
      {
         get => _cardHolderName;
         set
         {
            SetProperty(ref _cardHolderName, value);
            // Checks only this property and replaces its entry in Helper.Errors, then re-evaluates
            // the whole form to set the order button.
            var result = Helper.Validator
               .Validate(() => CardHolderName);
            Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(CardHolderName));
            EnableOrderButton();
         }
      }

      private string _billingStreetAddress = string.Empty;

      public string BillingStreetAddress
      {
         get => _billingStreetAddress;
         set
         {
            SetProperty(ref _billingStreetAddress, value);
            var result = Helper.Validator
               .Validate(() => BillingStreetAddress);
            Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(BillingStreetAddress));
            EnableOrderButton();
         }
      }

      private string _city = string.Empty;

      public string City
      {
         get => _city;
         set
         {
            SetProperty(ref _city, value);
            var result = Helper.Validator
               .Validate(() => City);
            Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(City));
            EnableOrderButton();
         }
      }

      private string _zipCode = string.Empty;

      public string ZipCode
      {
         get => _zipCode;
         set
         {
            _zipCode = value;
            var result = Helper.Validator
               .Validate(() => ZipCode);
            Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(ZipCode));
            EnableOrderButton();
         }
      }

      public List<ElsariaTuple<string, string>> State
      {
         get => _state;
         set
         {
            SetProperty(ref _state, value);
            RaisePropertyChanged(() => State);
         }
      }

      public Tuple<string, string> StateSelected
      {
         get => _stateSelected;
         set
         {
            // Picking any item, including the placeholder, clears the state error; the placeholder
            // is rejected only when saving.
            SetProperty(ref _stateSelected, value);
            ChooseStateError = "";
            EnableOrderButton();
         }
      }

      private string _chooseStateError = string.Empty;

      public string ChooseStateError
      {
         get => _chooseStateError;
         set
         {
            SetProperty(ref _chooseStateError, value);
            RaisePropertyChanged(() => ChooseStateError);
         }
      }

      #endregion Variables

      #region Local Methods/Functionalities

      /// <summary>
      /// Sorts states by display name, then makes sure the placeholder sits at index 0; if the
      /// service's list already has the placeholder and it sorts to the front, no second copy is
      /// added.
      /// </summary>
      private void LoadDropdownsAsync()
      {
         var states = _staticService.GetAllUsStates().OrderBy(x => x.Item2).ToList();

         // Key UiStrings.Zero marks the placeholder, and SavePaymentDetailToServer treats that key
         // the same as no selection.
         var chooseStateTuple = new ElsariaTuple<string, string>(UiStrings.Zero, UiStrings.choose_a_state);

         //##This is to prevent duplication of Choose a state
         if (states[0].Item2 != UiStrings.choose_a_state)
         {
            states.Insert(0, chooseStateTuple);
         }

         State = states;
      }

      #endregion Local Methods/Functionalities

      #region Rest API Calling Methods

      public IMvxCommand SavePaymentDetailToServerCommand { get; private set; }

      public bool UpgradeNavigation
      {
         get => _upgradeNavigation;
         set
         {
            SetProperty(ref _upgradeNavigation, value);
            RaisePropertyChanged(() => UpgradeNavigation);
         }
      }

      /// <summary>
      /// Checks the state choice, locks the button, writes the form into the request received in
      /// Prepare and runs one flow; busy state and the button are restored on both success and
      /// failure.
      /// </summary>
      private async Task SavePaymentDetailToServer()
      {
         // Both null and the placeholder key count as no selection.
         if (StateSelected?.Item1 == UiStrings.Zero || StateSelected == null)
         {
            ChooseStateError = UiStrings.state_empty;
            return;
         }

         // Turns the order button off while the request is in flight.
         DisableSave();
         IsBusy = true;
         // Changes the request object received in Prepare in place; ProId comes from the memory
         // cache, not from the form.
         _paymentDetailRequest.ProId = _cacheService.Get<string>(Keys.ProId);
         _paymentDetailRequest.PaymentInfo.CardHolderName = CardHolderName;

         _paymentDetailRequest.PaymentInfo.BillingAddress.City = City;
         _paymentDetailRequest.PaymentInfo.BillingAddress.Zip = ZipCode;
         _paymentDetailRequest.PaymentInfo.BillingAddress.Street = BillingStreetAddress;
         _paymentDetailRequest.PaymentInfo.BillingAddress.State = StateSelected.Item1;
         // Country is fixed, matching the US-only state list.
         _paymentDetailRequest.PaymentInfo.BillingAddress.CountryCode = "US";

         try
         {
            // A plan change takes priority over an update, so a pre-filled form with IsPlanChange
            // set still goes through PlanChangeFlow.
            if (IsPlanChange)
            {
               await PlanChangeFlow();
            }
            else if (_isUpdate)
            {
               await UpdateProfileFlow();
            }
            else
            {
               await PremiumSignupFlow();
            }
         }
         catch (Exception ex)
         {
            // Non-OK statuses thrown by the flows land here along with exceptions from the service
            // calls, and all of them are formatted through the shared ApiClient handler.
            ErrorResponse errorResponse = ApiClient.Instance.HandleApiException(ex);
            IsBusy = false;
            EnableSave();
            _dialogService.Alert("Payment Info Saving Failed", errorResponse.GetFormattedString(), "OK");
            return;
         }

         IsBusy = false;
         // Re-enabled without running validation again.
         EnableSave();
      }

      /// <summary>
      /// On OK it notifies listeners, caches the new profile type and navigates to the landing
      /// page; otherwise it throws so the caller's catch shows the alert.
      /// </summary>
      private async Task PremiumSignupFlow()
      {
         var response = await _paymentService.UpdateProProfileType(_paymentDetailRequest);

         if (response.Status == ResponseStatus.STATUS_OK)
         {
            //For Updating the Landing page
            _messenger.Publish(new UpdateProfileMessage(this));

            //If Status_Ok then save and change profile
            _cacheService.Set(Keys.ProfileType, _paymentDetailRequest.ProfileType);
            await _navigationService.Navigate<LandingViewModel>();
         }
         else
         {
            throw new Exception("Invalid response status " + response.Status);
         }
      }

      private async Task UpdateProfileFlow()
      {
         // Only UserId and PaymentInfo are set on the update request.
         var request = new UpdatePaymentDetailsRequestData();
         request.UserId = _cacheService.Get<string>(Keys.UserId);
         // Shares the same PaymentInfo instance that SavePaymentDetailToServer has just filled.
         request.PaymentInfo = _paymentDetailRequest.PaymentInfo;

         var response = await _paymentService.UpdatePaymentDetails(request);

         if (response.Status == ResponseStatus.STATUS_OK)
         {
            _messenger.Publish(new UpdateProfileMessage(this));

            // Hands the edited request back to the opening view model as the close result.
            await _navigationService.Close(this, new HkPaymentDetail(_paymentDetailRequest, false));
         }
         else
         {
            throw new Exception("Invalid response status " + response.Status);
         }
      }

      /// <summary>
      /// Makes the same server call as PremiumSignupFlow, but also publishes UpgradePlanMessage
      /// and, instead of navigating, sets UpgradeNavigation for whatever observes that property.
      /// </summary>
      private async Task PlanChangeFlow()
      {
         var response = await _paymentService.UpdateProProfileType(_paymentDetailRequest);

         if (response.Status == ResponseStatus.STATUS_OK)
         {
            _messenger.Publish(new UpgradePlanMessage(this));

            //For Updating the Landing page
            _messenger.Publish(new UpdateProfileMessage(this));

            //If Status_Ok then save and change profile
            _cacheService.Set(Keys.ProfileType, _paymentDetailRequest.ProfileType);
            UpgradeNavigation = true;
         }
         else
         {
            throw new Exception("Invalid response status " + response.Status);
         }
      }

      #endregion Rest API Calling Methods

      #region UI Functionality Methods

      /// <summary>
      /// On only when no per-field error is stored and a full ValidateAll pass is clean. For
      /// example, after typing just a name, that field's error is gone but ValidateAll still
      /// reports the empty street, city and zip, so the button stays off.
      /// </summary>
      private void EnableOrderButton()
      {
         OrderButton = (Helper.Errors.Count == 0 && Helper.Validator.ValidateAll().ErrorList.Count == 0);
         OrderButtonColor = OrderButton ? ViewConstants.ColorCarnation : ViewConstants.ColorCarnationDisabled;
      }

      private bool _orderButton;

      public bool OrderButton
      {
         get => _orderButton;
         set
         {
            SetProperty(ref _orderButton, value);
            RaisePropertyChanged(() => OrderButton);
         }
      }

      /// <summary>
      /// Starts disabled until validation passes.
      /// </summary>
      private MvxColor _orderButtonColor = ViewConstants.ColorCarnationDisabled;

      public MvxColor OrderButtonColor
      {
         get => _orderButtonColor;
         set
         {
            SetProperty(ref _orderButtonColor, value);
            RaisePropertyChanged(() => OrderButtonColor);
         }
      }

      /// <summary>
      /// Copied from the navigation parameter in Prepare.
      /// </summary>
      private bool IsPlanChange { get; set; }

      /// <summary>
      /// Runs after the constructor, so State is already loaded; a non-null billing city marks the
      /// request as existing details to edit.
      /// </summary>
      public override void Prepare(HkPaymentDetail parameter)
      {
         IsPlanChange = parameter.IsPlanChange;
         _paymentDetailRequest = parameter.PaymentDetailRequestData;
         if (_paymentDetailRequest.PaymentInfo.BillingAddress.City != null)
         {
            // Going through the setters checks each pre-filled value and recomputes the order
            // button.
            CardHolderName = _paymentDetailRequest.PaymentInfo.CardHolderName;
            BillingStreetAddress = _paymentDetailRequest.PaymentInfo.BillingAddress.Street;
            City = _paymentDetailRequest.PaymentInfo.BillingAddress.City;
            ZipCode = _paymentDetailRequest.PaymentInfo.BillingAddress.Zip;
            // Looks up the display name for the stored state key. If the key is not in the list,
            // the placeholder's text is shown but the stored key is kept, so the save check does
            // not reject it.
            var findTriple = State.Find(s => s.Item1 == _paymentDetailRequest.PaymentInfo.BillingAddress.State);
            var secondValue = findTriple == null ? State[0].Item2 : findTriple.Item2;
            // Written to the field directly, bypassing the setter, so ChooseStateError and the
            // order button are not touched here.
            _stateSelected = new ElsariaTuple<string, string>(_paymentDetailRequest.PaymentInfo.BillingAddress.State, secondValue);
            _paymentDetailRequest.PaymentInfo.BillingAddress.State = parameter.PaymentDetailRequestData.PaymentInfo.BillingAddress.State;
            _isUpdate = true;
         }
      }

      /// <summary>
      /// EnableSave and DisableSave force the button on or off without asking the validator; they
      /// are called only from SavePaymentDetailToServer.
      /// </summary>
      private void EnableSave()
      {
         OrderButton = true;
         OrderButtonColor = ViewConstants.ColorCarnation;
      }

      private void DisableSave()
      {
         OrderButton = false;
         OrderButtonColor = ViewConstants.ColorCarnationDisabled;
      }

      /// <summary>
      /// Required rules cover the four text fields and the State list itself; the selected state is
      /// checked separately in SavePaymentDetailToServer.
      /// </summary>
      private void AddValidationRules()
      {
         Helper.Validator
            .AddRequiredRule(() => CardHolderName, UiStrings.cardholder_name_empty);
         Helper.Validator
            .AddRequiredRule(() => BillingStreetAddress, UiStrings.billing_street_address_empty);
         Helper.Validator
            .AddRequiredRule(() => City, UiStrings.city_empty);
         Helper.Validator
            .AddRequiredRule(() => State, UiStrings.state_empty);
         Helper.Validator
            .AddRequiredRule(() => ZipCode, UiStrings.zip_code_empty);
      }

      #endregion UI Functionality Methods
      
      /// <summary>
      /// Closes without a result, unlike UpdateProfileFlow.
      /// </summary>
      private async Task Close()
      {
         await _navigationService.Close(this);
      }
   }
}
