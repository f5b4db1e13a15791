/*
 * Drives a screen that shows a quote request and lets the pro edit and send the quote, switching
 * between a read-only view mode and an edit mode. Prepare takes the HkQuote, and setting ViewMode
 * reloads the description, cost and appointment times from it and then recomputes which sections
 * are visible. DoSaveQuote first flips into edit mode; a second press copies the edited fields
 * into the shared QuoteData and saves them through the quote service. DoSendQuote saves the same
 * data with status QUOTED and closes the screen. Required-field rules on description and cost gate
 * the save button, and proposed appointment times are capped at four.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanlaRia.Core.Constants;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Quotes;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Messages;
using TalbeTo.Core.Resources;
using TalbeTo.Core.ViewModels.Quotes;
using CyveVia.Core.Constants;
using CyveVia.Core.Extensions;
using CyveVia.Core.ViewModels;
using CyveVia.Core.ViewModels.Base;
using CyveVia.Core.ViewModels.Base.Shared;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.UI;
using MvvmCross.ViewModels;
using MvvmValidation;
using ViewConstants = CyveVia.Core.Constants.ViewConstants;

namespace TalbeTo.Core.ViewModels.Services
{
   public class QuoteViewEditViewModel : BaseViewModel<HkQuote>
   {
      /// <summary>
      /// Set in Prepare; the loaders and visibility methods dereference it, so they need Prepare to
      /// have run. After a successful save it is updated from the server's reply, so returning to
      /// view mode shows the stored values.
      /// </summary>
      public HkQuote QuoteModel;
      /// <summary>
      /// One request object is reused for every save and send. SetSavedValuesOnRequestModel
      /// overwrites its fields each time, except TimesAvailable, which keeps its earlier value when
      /// no times are listed.
      /// </summary>
      Quote QuoteData = new Quote();
      /// <summary>
      /// Cap on proposed appointment times. DoAddAppointment adds nothing beyond it, and the
      /// add-time control is hidden once the list reaches it.
      /// </summary>
      readonly int MAX_APPOINTMENT_TIMES = 4;
      /// <summary>
      /// Sent as SelectedTime on save, so clearing it through RemoveSelectedAppointment or
      /// DoAddAppointment sends a null selected time.
      /// </summary>
      HkDateModel SelectedAppointment;

      bool _showAddTime = false;
      /// <summary>
      /// Setting it also sets HideAddTime to the opposite value and raises both, so the two
      /// bindings stay complementary; HideAddTime has no setter of its own.
      /// </summary>
      public bool ShowAddTime
      {
         get => _showAddTime;
         set
         {
            _showAddTime = value;
            _hideAddTime = !value;
            RaisePropertyChanged(() => ShowAddTime);
            RaisePropertyChanged(() => HideAddTime);
         }
      }

      bool _hideAddTime = false;
      public bool HideAddTime
      {
         get => _hideAddTime;
      }


      public string ViewQuoteString => "View Quote";
      public string EditQuoteString => "Edit Quote";

      public string WorkDescriptionString => "Work description".ToUpper();
      public string ScheduleAppointmentString => "Schedule an appointment";
      public string SelectedAppointmentTitle => UiStrings.appointment_selected_title;

      public string EstimatedCostString => "Estimated cost".ToUpper();
      public string EstimatedCostHint => "Example: $100 / $18sq/ft / Requires visit";
      public string WorkDescriptionHint => "Enter work description";


      public string AddAppointmentTimeString => "Add appointment time below";
      public string WorkRequestedString => "Work requested";
      public string AskAQuestionString => "Ask a question".ToUpper();
      public string EstimatedCostDescriptionString => "This is a non-binding estimate based on the information that was provided and similar tasks. An in person visit may be required to provide an accurate estimate.";

      /// <summary>
      /// Rebuilt from ScheduleDateList before each save by clearing and refilling this same list,
      /// so that refill raises no change notification.
      /// </summary>
      List<DateTime?> _dateListToSave = new List<DateTime?>();
      public List<DateTime?> DateListToSave
      {
         get => _dateListToSave;
         set
         {
            _dateListToSave = value;
            RaisePropertyChanged(() => DateListToSave);
         }
      }


      MvxObservableCollection<HkDateModel> _scheduleDateList = new MvxObservableCollection<HkDateModel>();
      public MvxObservableCollection<HkDateModel> ScheduleDateList
      {
         get => _scheduleDateList;
         set
         {
            _scheduleDateList = value;
            RaisePropertyChanged(() => ScheduleDateList);
         }
      }

      public IMvxCommand CancelQuoteCommand { get; }
      public IMvxCommand AddAppointmentCommand { get; }
      public IMvxCommand<HkDateModel> RemoveAppointmentCommand { get; }

      private MvxObservableCollection<MediaData> _media = new MvxObservableCollection<MediaData>();

      public MvxObservableCollection<MediaData> Media
      {
         get => _media;
         set
         {
            _media = value;
            this.RaisePropertyChanged(() => Media);
         }
      }

      bool _HideMediaSection = true;
      public bool HideMediaSection
      {
         get => _HideMediaSection;
         set
         {
            _HideMediaSection = value;
            RaisePropertyChanged(() => HideMediaSection);
         }
      }

      public IMvxAsyncCommand SaveQuoteCommand { get; }

      private string _sendQuoteString = "Send quote".ToUpper();
      public string SendQuoteString
      {
         get => _sendQuoteString;
         set
         {
            SetProperty(ref _sendQuoteString, value);
            RaisePropertyChanged(() => SendQuoteString);
         }
      }

      public IMvxAsyncCommand SendQuoteCommand { get; }
      public IMvxCommand<MediaData> OpenMediaCommand { get; }
      public IMvxCommand RemoveSelectedAppointmentCommand { get; }

      string _workDescription = string.Empty;
      /// <summary>
      /// Each change validates only this property, merges the result into Helper.Errors under its
      /// name and then recomputes the save button. The required rule it checks is registered in the
      /// constructor.
      /// </summary>
      public string WorkDescription
      {
         get => _workDescription;
         set
         {
            SetProperty(ref _workDescription, value);
            var result = Helper.Validator.Validate(() => WorkDescription);
            Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(WorkDescription));
            EnableSaveButton();
         }
      }

      string _estimatedCost = string.Empty;
      /// <summary>
      /// Follows the same validation path as WorkDescription, using its own required rule.
      /// </summary>
      public string EstimatedCost
      {
         get => _estimatedCost;
         set
         {
            SetProperty(ref _estimatedCost, value);
            var result = Helper.Validator.Validate(() => EstimatedCost);
            Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(EstimatedCost));
            EnableSaveButton();
         }
      }

      private readonly IMvxNavigationService _navigationService;

      public string _proId;

      bool _viewMode;
      /// <summary>
      /// Entering view mode reloads the fields from QuoteModel, which discards unsaved edits. They
      /// must be loaded before SetViewModeVisibility, because it reads WorkDescription,
      /// EstimatedCost and ScheduleDateList. Leaving view mode only changes visibility, so callers
      /// reload the dates themselves, as DoSaveQuote does.
      /// </summary>
      public bool ViewMode
      {
         get => _viewMode;
         set
         {
            _viewMode = value;
            if (ViewMode)
            {
               LoadInitialData();
               LoadAppointmentDates();
               SetViewModeVisibility();
            }
            else
            {
               SetEditModeVisibility();
            }

            // Uses whatever EditMode holds at this moment. The EditMode setter recomputes the same
            // flag, so the final value follows whichever of the two was set last.
            SetStateOfAddAppointmentTime();

            RaisePropertyChanged(() => ViewMode);
         }
      }

      bool _editMode;
      public bool EditMode
      {
         get => _editMode;
         set
         {
            _editMode = value;
            SetStateOfAddAppointmentTime();
            RaisePropertyChanged(() => EditMode);
         }
      }

      bool _saveButton;
      public bool SaveButton
      {
         get => _saveButton;
         set
         {
            SetProperty(ref _saveButton, value);
            RaisePropertyChanged(() => SaveButton);
         }
      }

      bool _showWorkDescriptionSection;
      public bool ShowWorkDescriptionSection
      {
         get => _showWorkDescriptionSection;
         set
         {
            SetProperty(ref _showWorkDescriptionSection, value);
            RaisePropertyChanged(() => ShowWorkDescriptionSection);
         }
      }

      bool _showAppointmentSection;
      public bool ShowAppointmentSection
      {
         get => _showAppointmentSection;
         set
         {
            SetProperty(ref _showAppointmentSection, value);
            RaisePropertyChanged(() => ShowAppointmentSection);
         }
      }

      bool _showAppointmentSelectedSection;
      public bool ShowAppointmentSelectedSection
      {
         get => _showAppointmentSelectedSection;
         set
         {
            SetProperty(ref _showAppointmentSelectedSection, value);
            RaisePropertyChanged(() => ShowAppointmentSelectedSection);
         }
      }

      bool _showEstimatedCostSection;
      public bool ShowEstimatedCostSection
      {
         get => _showEstimatedCostSection;
         set
         {
            SetProperty(ref _showEstimatedCostSection, value);
            RaisePropertyChanged(() => ShowEstimatedCostSection);
         }
      }

      bool _showSendQuoteButton;
      public bool ShowSendQuoteButton
      {
         get => _showSendQuoteButton;
         set
         {
            SetProperty(ref _showSendQuoteButton, value);
            RaisePropertyChanged(() => ShowSendQuoteButton);
         }
      }

      bool _showEditButton;
      public bool ShowEditButton
      {
         get => _showEditButton;
         set
         {
            SetProperty(ref _showEditButton, value);
            RaisePropertyChanged(() => ShowEditButton);
         }
      }

      string _selectedAppointmentDateFormatted = null;
      public string SelectedAppointmentDateFormatted
      {
         get => _selectedAppointmentDateFormatted;
         set
         {
            SetProperty(ref _selectedAppointmentDateFormatted, value);
            RaisePropertyChanged(() => SelectedAppointmentDateFormatted);
         }
      }

      public string TaskName => QuoteModel.ElsaRiaQuote.Task.Name;
      public string TaskDescription => QuoteModel.ElsaRiaQuote.Task.Description;

      /// <summary>
      /// Requires Task.QuoteRequested to have a value. A request on 5 March gives "Requested on Mar
      /// 5", with the month abbreviation taken from the current culture.
      /// </summary>
      public string RequestedOnDate => "Requested on " + QuoteModel.ElsaRiaQuote.Task.QuoteRequested.Value.ToString("MMM") + " " + QuoteModel.ElsaRiaQuote.Task.QuoteRequested.Value.Day.ToString();

      public string OwnerName => "by " + QuoteModel.Name;

      /// <summary>
      /// Stays null until LoadProCustomer gets an OK response; while it is null, ViewCustomer shows
      /// an error instead of navigating.
      /// </summary>
      public LanlaRia.Core.Models.User.ProCustomerData CustomerData;
      public IMvxCommand ViewCustomerCommand { get; }

      public readonly IMemoryCacheService _cacheService;

      public readonly IQuoteService _quoteService;
      public readonly IDialogService _dialogService;
      public readonly IMvxMessenger _messenger;
      public readonly ICustomerService _customerService;

      public QuoteViewEditViewModel(
      IMvxNavigationService navigationService, 
      IMemoryCacheService cacheService, 
      IQuoteService quoteService, 
      IDialogService dialogService, 
      IMvxMessenger messenger,
      IUserService userService,
      ICustomerService customerService)
      {
         _navigationService = navigationService;
         _cacheService = cacheService;
         _quoteService = quoteService;
         _dialogService = dialogService;
         _messenger = messenger;
         _customerService = customerService;

         CancelQuoteCommand = new MvxCommand(() => DoCancelCreateQuote());
         AddAppointmentCommand = new MvxCommand(() => DoAddAppointment());
         RemoveAppointmentCommand = new MvxCommand<HkDateModel>(item => DoRemoveAppointment(item));
         SaveQuoteCommand = new MvxAsyncCommand(() => DoSaveQuote());
         SendQuoteCommand = new MvxAsyncCommand(() => DoSendQuote());
         OpenMediaCommand = new MvxAsyncCommand<MediaData>(DoOpenMedia);
         RemoveSelectedAppointmentCommand = new MvxCommand(() => RemoveSelectedAppointment());
         ViewCustomerCommand = new MvxCommand(() => ViewCustomer());
         // The rules must exist before Prepare sets WorkDescription and EstimatedCost, since their
         // setters validate against them.
         AddValidationRules();

         //required for chat
         EnableChat(userService);
      }

      public override void ViewAppeared()
      {
         base.ViewAppeared();

         //required for chat
         ChatHelper.CanClickChatButton = true;
      }

      /// <summary>
      /// Setting ViewMode here already runs LoadInitialData, which loads the selected appointment
      /// and the dates; the explicit loads that follow repeat that work.
      /// </summary>
      public override void Prepare(HkQuote parameter)
      {
         QuoteModel = parameter;
         ViewMode = true;
         LoadMedia();
         LoadSelectedAppointmentDate();
         LoadAppointmentDates();
         // Not awaited, so the customer lookup finishes in the background and CustomerData can
         // still be null when the screen first shows.
         LoadProCustomer();

         //required for chat
         ChatHelper.ResolvedUserId = QuoteModel.ElsaRiaQuote.Task.RelatedInfo.ConsumerUserId;
      }

      /// <summary>
      /// Looks up the customer by the cached pro id and the task's consumer and property. The
      /// status is compared with UiStrings.Ok ignoring case, and any other status leaves
      /// CustomerData unchanged.
      /// </summary>
      private async Task LoadProCustomer()
      {
         var requestData = new LanlaRia.Core.Models.User.GetProCustomerRequestData() {
            ProId = _cacheService.Get<string>(Keys.ProId),
            ConsumerId = QuoteModel.ElsaRiaQuote.Task.RelatedInfo.ConsumerId,
            PropertyId = QuoteModel.ElsaRiaQuote.Task.PropertyId
         };

         var response = await _customerService.GetProCustomer(requestData);
         if(response.Status.ToUpper() == UiStrings.Ok.ToUpper()) {
            CustomerData = response.Message.Customer;
         }
      }

      /// <summary>
      /// Marks the view model as navigating before opening the item in LargeMediaViewModel.
      /// </summary>
      async Task DoOpenMedia(MediaData item)
      {
         IsNavigating = true;
         await _navigationService.Navigate<CyveVia.Core.ViewModels.LargeMediaViewModel, MediaData>(item);
      }

      /// <summary>
      /// Clears both the model and its formatted text and hides the selected section, so the next
      /// save sends no selected time.
      /// </summary>
      public void RemoveSelectedAppointment()
      {
         SelectedAppointmentDateFormatted = null;
         SelectedAppointment = null;
         ShowAppointmentSelectedSection = false;
      }

      /// <summary>
      /// One command both enters edit mode and saves. Pressed in view mode it only switches modes;
      /// pressed in edit mode it builds the request and saves it.
      /// </summary>
      async Task DoSaveQuote()
      {
         IsBusy = true;

         if (ViewMode)
         {
            // EditMode is set first so the ViewMode setter sees it when computing ShowAddTime. The
            // dates are then reloaded because leaving view mode does not reload them, and each
            // date model needs IsViewMode false.
            EditMode = true;
            ViewMode = false;

            LoadAppointmentDates();

            IsBusy = false;
            return;
         }

         SetSavedValuesOnRequestModel();
         if (EditMode)
         {
            try
            {
               var result = await _quoteService.SaveQuote(QuoteData);
               // On a non-OK status the screen stays in edit mode and a failure message is shown.
               if (result.Status == ResponseStatus.STATUS_OK)
               {
                  _messenger.Publish(new RefreshQuoteListMessage(this, "saved"));
                  // Copies the server's saved values into QuoteModel before LoadInitialData, so
                  // view mode shows what was stored rather than only what was typed.
                  SetSavedDataToCurrentQuoteModel(result);
                  LoadInitialData();
                  ViewMode = true;
                  EditMode = false;
                  IsBusy = false;
               }
               else
               {
                  IsBusy = false;
                  InvokeOnMainThread(() => _dialogService.Alert(UiStrings.save_quote_failed, string.Empty, UiStrings.Ok));
               }
            }
            catch (Exception e)
            {
               Console.WriteLine(e);
               IsBusy = false;

               // A server error code marking the quote as no longer editable gets its own message
               // asking the user to refresh; every other error shows the server's message.
               var errorResponse = LanlaRia.Core.Rest.ApiClient.Instance.HandleApiException(e);
               if ("com.elsaria.quote.not.editable.error" == errorResponse.GetErrorMessage())
               {
                  InvokeOnMainThread(() => _dialogService.Alert(UiStrings.information_changed, UiStrings.refresh_to_see_changes, UiStrings.Ok));
               }
               else
               {
                  InvokeOnMainThread(() => _dialogService.Alert(UiStrings.save_quote_failed, errorResponse.GetErrorMessage(), UiStrings.Ok));
               }
            }
         }
      }

      /// <summary>
      /// On success the screen closes, so IsBusy is cleared only on the failure paths; an exception
      /// is logged and no dialog is shown.
      /// </summary>
      async Task DoSendQuote()
      {
         IsBusy = true;

         SetSavedValuesOnRequestModel();

         // Set after SetSavedValuesOnRequestModel, which copies the current status, so the sent
         // quote is marked QUOTED and stamped with the local time.
         QuoteData.Status = "QUOTED";
         QuoteData.QuoteSend = DateTime.Now;

         try
         {
            var result = await _quoteService.SaveQuote(QuoteData);
            if (result.Status == ResponseStatus.STATUS_OK)
            {
               _messenger.Publish(new RefreshQuoteListMessage(this, "sent"));
               await _navigationService.Close(this);
            }
            else
            {
               IsBusy = false;
               InvokeOnMainThread(() => _dialogService.Alert(UiStrings.error, string.Empty, UiStrings.Ok));
            }
         }
         catch (Exception e)
         {
            IsBusy = false;
            Console.WriteLine(e);
         }
      }

      /// <summary>
      /// Only these four fields are taken from the reply; other QuoteModel fields, such as the
      /// status, keep their prior values.
      /// </summary>
      private void SetSavedDataToCurrentQuoteModel(DefaultResponseData<SaveQuoteRequestData> result)
      {
         QuoteModel.ElsaRiaQuote.Quote.SelectedTime = result.Message.QuoteData.SelectedTime;
         QuoteModel.ElsaRiaQuote.Quote.Description = result.Message.QuoteData.Description;
         QuoteModel.ElsaRiaQuote.Quote.EstimatedCost = result.Message.QuoteData.EstimatedCost;
         QuoteModel.ElsaRiaQuote.Quote.TimesAvailable = result.Message.QuoteData.TimesAvailable;
      }

      /// <summary>
      /// Builds the request from the editable fields plus ids and dates taken from QuoteModel;
      /// SelectedTime is null when no appointment is selected.
      /// </summary>
      private void SetSavedValuesOnRequestModel()
      {
         CreateDateListToSaveToServer();

         // When the list is empty, TimesAvailable is left as it was on QuoteData rather than
         // replaced by an empty list.
         if (DateListToSave.Count != 0)
         {
            QuoteData.TimesAvailable = DateListToSave;
         }

         QuoteData.Description = WorkDescription;
         QuoteData.EstimatedCost = EstimatedCost;
         QuoteData.Status = QuoteModel.QuoteStatus;
         QuoteData.ProId = _cacheService.Get<string>(Keys.ProId);
         QuoteData.QuoteId = QuoteModel.ElsaRiaQuote.Quote.QuoteId;
         QuoteData.QuoteRequested = QuoteModel.ElsaRiaQuote.Quote.QuoteRequested;
         QuoteData.QuoteSend = QuoteModel.ElsaRiaQuote.Quote.QuoteSend;
         QuoteData.TaskId = QuoteModel.ElsaRiaQuote.Task.TaskId;
         QuoteData.SelectedTime = SelectedAppointment?.Date;
      }

      /// <summary>
      /// The removal is posted to the main thread because the collection is bound to the UI; the
      /// add-time control is then re-evaluated against the list count.
      /// </summary>
      void DoRemoveAppointment(HkDateModel item)
      {
         InvokeOnMainThread(() => ScheduleDateList.Remove(item));
         RaisePropertyChanged(() => ScheduleDateList);
         SetStateOfAddAppointmentTime();
      }

      /// <summary>
      /// Adding a proposed time drops any selected appointment, and the new entry starts at the
      /// current time. With three entries a fourth is added and ShowAddTime turns false; with four
      /// entries nothing happens.
      /// </summary>
      void DoAddAppointment()
      {
         if (ScheduleDateList.Count < MAX_APPOINTMENT_TIMES)
         {
            RemoveSelectedAppointment();
            ScheduleDateList.Add(new HkDateModel(DateTime.Now));
            RaisePropertyChanged(() => ScheduleDateList);
            SetStateOfAddAppointmentTime();
         }
      }

      /// <summary>
      /// Ignored while a save is running. In edit mode it returns to view mode, which reloads the
      /// fields from QuoteModel and so discards unsaved edits; otherwise it closes the screen
      /// without awaiting.
      /// </summary>
      void DoCancelCreateQuote()
      {
         if (IsBusy)
         {
            return;
         }

         if (EditMode)
         {
            ViewMode = true;
            EditMode = false;
         }
         else
            _navigationService.Close(this);
      }

      /// <summary>
      /// Builds a model even when SelectedTime has no value, so SelectedAppointment is non-null
      /// after loading.
      /// </summary>
      private void LoadSelectedAppointmentDate()
      {
         SelectedAppointment = new HkDateModel(QuoteModel.ElsaRiaQuote.Quote.SelectedTime);
         SelectedAppointment.IsViewMode = true;
         SelectedAppointmentDateFormatted = SelectedAppointment.DateFormatted;
      }

      /// <summary>
      /// Rebuilds the list from the quote's stored times, discarding unsaved edits, and gives each
      /// entry the current ViewMode so it shows as read-only or editable.
      /// </summary>
      private void LoadAppointmentDates()
      {
         ScheduleDateList.Clear();
         if (QuoteModel.ElsaRiaQuote.Quote.TimesAvailable != null)
         {
            foreach (var item in QuoteModel.ElsaRiaQuote.Quote.TimesAvailable)
            {
               HkDateModel dateModel = new HkDateModel(item);
               dateModel.IsViewMode = ViewMode;
               ScheduleDateList.Add(dateModel);
            }
         }
         SetStateOfAddAppointmentTime();
      }

      /// <summary>
      /// True only in edit mode with fewer than four times: two times in edit mode gives true, four
      /// gives false, and any count in view mode gives false.
      /// </summary>
      private void SetStateOfAddAppointmentTime()
      {
         ShowAddTime = ScheduleDateList.Count < MAX_APPOINTMENT_TIMES && EditMode;
      }

      /// <summary>
      /// Copies each entry's Date in list order; a null ScheduleDateList leaves the list empty.
      /// </summary>
      private void CreateDateListToSaveToServer()
      {
         DateListToSave.Clear();
         if (ScheduleDateList != null)
         {
            foreach (var item in ScheduleDateList)
            {
               DateTime? myTime = item.Date;
               DateListToSave.Add(myTime);
            }
         }
      }

      /// <summary>
      /// Description and cost go through their setters, so loading also revalidates them and
      /// updates the save button.
      /// </summary>
      private void LoadInitialData()
      {
         LoadSelectedAppointmentDate();
         WorkDescription = QuoteModel.ElsaRiaQuote.Quote.Description;
         EstimatedCost = QuoteModel.ElsaRiaQuote.Quote.EstimatedCost;
         LoadAppointmentDates();
      }

      private void AddValidationRules()
      {
         Helper.Validator.AddRequiredRule(() => WorkDescription, "Please fill in a work description");
         Helper.Validator.AddRequiredRule(() => EstimatedCost, "Please fill in an estimate cost");
      }


      /// <summary>
      /// Enabled only when no stored errors remain and a full validation pass is clean; the color
      /// follows the same flag.
      /// </summary>
      private void EnableSaveButton()
      {
         this.SaveButton = Helper.Errors.Count == 0 && Helper.Validator.ValidateAll().ErrorList.Count == 0;
         this.SaveButtonColor = this.SaveButton ? ViewConstants.ColorCarnation : ViewConstants.ColorCarnationDisabled;
      }

      /// <summary>
      /// Replaces the media with the task's attachments and hides the section when there are none.
      /// </summary>
      public void LoadMedia()
      {
         Media.Clear();
         Media.AddRange(QuoteModel.ElsaRiaQuote.Task.RelatedInfo.TaskMedia);
         HideMediaSection = Media.Count.Equals(0);
      }

      /// <summary>
      /// The appointment list shows only when times exist and none has been selected yet; otherwise
      /// the selected section can show instead. For example, three times with no selection shows
      /// the list.
      /// </summary>
      private void SetViewModeVisibility()
      {
         ShowWorkDescriptionSection = !String.IsNullOrEmpty(WorkDescription);
         ShowEstimatedCostSection = !String.IsNullOrEmpty(EstimatedCost);
         ShowAppointmentSection = (ScheduleDateList.Count != 0 && !(QuoteModel.ElsaRiaQuote.Quote.SelectedTime.HasValue));
         ShowAppointmentSelectedSection = QuoteModel.ElsaRiaQuote.Quote.SelectedTime.HasValue;
         // A quote that was already sent offers RESEND QUOTE instead.
         SendQuoteString = QuoteModel.ElsaRiaQuote.Quote.QuoteSend.HasValue ? "Resend quote".ToUpper() : "Send quote".ToUpper();

         // ACCEPTED and DECLINED quotes get no edit button, and for them ShowSendQuoteButton is
         // not updated and keeps its previous value. For any other status, sending needs both a
         // description and a cost.
         ShowEditButton = !(QuoteModel.QuoteStatus == "ACCEPTED" || QuoteModel.QuoteStatus == "DECLINED");
         if (!(QuoteModel.QuoteStatus == "ACCEPTED" || QuoteModel.QuoteStatus == "DECLINED"))
         {
            ShowSendQuoteButton = !String.IsNullOrEmpty(WorkDescription) && !String.IsNullOrEmpty(EstimatedCost);
         }
      }

      /// <summary>
      /// Shows all input sections and hides the send button while editing; the selected-appointment
      /// section still depends on the stored SelectedTime.
      /// </summary>
      private void SetEditModeVisibility()
      {
         ShowWorkDescriptionSection = true;
         ShowEstimatedCostSection = true;
         ShowAppointmentSection = true;
         ShowAppointmentSelectedSection = QuoteModel.ElsaRiaQuote.Quote.SelectedTime.HasValue;
         ShowSendQuoteButton = false;
      }

      /// <summary>
      /// Starts as the disabled color until EnableSaveButton first runs.
      /// </summary>
      MvxColor _saveButtonColor = ViewConstants.ColorCarnationDisabled;
      public MvxColor SaveButtonColor
      {
         get => _saveButtonColor;
         set
         {
            SetProperty(ref _saveButtonColor, value);
            RaisePropertyChanged(() => SaveButtonColor);
         }
      }

      /// <summary>
      /// IsNavigating is set before navigating, and the navigation is not awaited.
      /// </summary>
      private void ViewCustomer()
      {
         if (CustomerData == null)
         {
            _dialogService.Alert(UiStrings.error, UiStrings.could_not_load_customer, UiStrings.Ok);
         }
         else
         {
            IsNavigating = true;
            _navigationService.Navigate<Customers.CustomerViewViewModel, LanlaRia.Core.Models.User.ProCustomerData> (CustomerData);
         }
      }
   }
}
