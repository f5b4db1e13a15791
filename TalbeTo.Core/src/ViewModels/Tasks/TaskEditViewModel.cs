/*
 * Shows one task, lets the pro edit its name and description, mark it complete, open the customer,
 * or start a new or existing invoice from it. Prepare (called directly, or by InitFromBundle after
 * fetching a task by id from deep-link JSON) stores the task and pro id, fills the header texts
 * and screen flags, and starts loading the pro-customer record and the consumer's draft invoices
 * without waiting for them. IsView and IsEdit switch between the two modes, and originalMedia
 * holds the media snapshot that LoadTask restores on cancel. The shared Invoice object is filled
 * by the invoice commands and passed on as the navigation parameter, and a RefreshTaskMessage
 * re-checks whether draft invoices exist.
 */
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Invoice;
using LanlaRia.Core.Models.Tasks;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.Constants;
using TalbeTo.Core.Messages;
using TalbeTo.Core.Resources;
using TalbeTo.Core.ViewModels.Customers;
using TalbeTo.Core.ViewModels.Invoices;
using CyveVia.Core.Constants;
using CyveVia.Core.Messages;
using CyveVia.Core.ViewModels;
using CyveVia.Core.ViewModels.Base;
using CyveVia.Core.ViewModels.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using ViewConstants = TalbeTo.Core.Constants.ViewConstants;

namespace TalbeTo.Core.ViewModels.Tasks
{
    public class TaskEditViewModel : TaskMaintainViewModel<BaseHkTask>
    {
        /// <summary>
        /// The messenger drops a subscription once its token is collected, so the token stays in a
        /// field for the life of the view model.
        /// </summary>
        readonly MvxSubscriptionToken _token;
       
        /// <summary>
        /// Created once in the constructor from the cached pro id; both invoice commands fill it in
        /// and pass this same object to the next screen.
        /// </summary>
        public HkInvoice Invoice;
        
        /// <summary>
        /// Set by LoadProCustomer when the response status is OK, and replaced with a minimal
        /// record by either invoice command; while it is null, ViewCustomer shows an error instead
        /// of navigating.
        /// </summary>
        public ProCustomerData CustomerData;
        /// <summary>
        /// Prepare stores the same parameter here as an HkTask and in base._task as a BaseHkTask.
        /// </summary>
        public HkTask _task;
        public string _proId;

        private readonly IUserService _userService;
        public readonly ICustomerService _customerService;

        private bool _hasDraftInvoices;
        public IMvxCommand EditTaskCommand { get; }
        public IMvxCommand SaveEditTaskCommand { get; }
        public IMvxCommand CancelTaskEditButtonCommand { get; }
        public IMvxCommand CancelTaskViewCommand { get; }
        public IMvxCommand AddTaskToInvoiceCommand { get; set; }

        public IMvxCommand AddTaskToExistingInvoiceCommand { get; set; }
        public IMvxCommand MarkAsCompleteCommand { get; }

        public IMvxCommand ViewCustomerCommand { get; }

        public TaskEditViewModel
            (
            IUserService userService,
            IMvxMessenger messenger,
            IMvxNavigationService navigationService,
            IDialogService dialogService,
            ITaskService taskService,
            IInvoiceService invoiceService,
            IMemoryCacheService cacheService,
            IUploadService uploadService,
            ICustomerService customerService
            ) : base(messenger, navigationService, dialogService, taskService, invoiceService, cacheService, uploadService)
        {
            // One item per page is enough, because the draft-invoice query only tests whether the
            // count is zero.
            _pagingInfo = new PagingInfo { FetchSize = 1, NextId = "" };
            _isView = true;
            _isEdit = false;
            _taskRequestName = String.Empty;
            _taskRequestDate = String.Empty;
            // SetScreenState replaces this with "Completed Task" when the task's status is done.
            _viewOrComplete = "View Task";
            _userService = userService;
            EditTaskCommand = new MvxCommand(EditTask);
            SaveEditTaskCommand = new MvxCommand(SaveEditTask);
            CancelTaskEditButtonCommand = new MvxCommand(CancelEditTask);
            CancelTaskViewCommand = new MvxCommand(BackPressed);
            AddTaskToInvoiceCommand = new MvxCommand(DoAddTaskToInvoice);
            AddTaskToExistingInvoiceCommand = new MvxCommand(DoAddTaskToExistingInvoice);
            MarkAsCompleteCommand = new MvxCommand(MarkTaskComplete);
            Invoice = new HkInvoice(_cacheService.Get<string>(Keys.ProId));


            _token = _messenger.Subscribe<RefreshTaskMessage>(RefreshTask);
            ViewCustomerCommand = new MvxCommand(ViewCustomer);
            _customerService = customerService;
            EnableChat(userService);
        }

        /// <summary>
        /// Every item in the list passed in gets the loading placeholder after the base load runs.
        /// The items are changed in place, so the originalMedia entries that LoadTask passes in
        /// carry it too.
        /// </summary>
        public override void LoadMedia(List<TaskMediaData> media)
        {
            base.LoadMedia(media);

            foreach (var i in media)
            {
                i.PlaceHolder = ViewConstants.MediaLoadingUrl;

            }
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Set each time the view appears, so the chat button can be used again after returning
            // to this screen.
            ChatHelper.CanClickChatButton = true;
        }

        /// <summary>
        /// Only the draft-invoice check runs again; the task fields and media are not reloaded.
        /// </summary>
        private void RefreshTask(RefreshTaskMessage message)
        {
            SetExistingInvoiceButtonVisibility();
        }

        /// <summary>
        /// The parameter must be an HkTask, otherwise the cast throws, and Created must have a
        /// value. _task and _proId are set first because SetExistingInvoiceButtonVisibility and
        /// LoadProCustomer read them. Both of those calls are started and not awaited, so Prepare
        /// returns before their results arrive.
        /// </summary>
        public override void Prepare(BaseHkTask parameter)
        {

            base._task = parameter;
            _task = (HkTask)parameter;
            _proId = _cacheService.Get<string>(Keys.ProId);
            SetExistingInvoiceButtonVisibility();

           
            // This snapshot is what LoadTask shows and what CancelEditTask restores.
            originalMedia.AddRange(_task.Task.RelatedInfo.TaskMedia);
            ChatHelper.ResolvedUserId = _task.Task.RelatedInfo.ConsumerUserId;

            TaskRequestName = _task.Task.RelatedInfo.OwnerName;
            // Example: created on 5 March gives day "5" (no leading zero) and month "Mar" in the
            // current culture, so the header reads " on Mar 5".
            var day = _task.Task.Created.Value.Day.ToString();
            var month = _task.Task.Created.Value.ToString("MMM");

            var dateTime = " on " + month + " " + day;

            TaskRequestDate = dateTime;

            SetScreenState();

            _task.SetIsNotFromInvoiceFlow();

            LoadProCustomer();
            LoadTask();
        }

        private async Task LoadProCustomer()
        {
            var requestData = new GetProCustomerRequestData();
            requestData.ProId = _proId;
            requestData.ConsumerId = _task.Task.RelatedInfo.ConsumerId;
            requestData.PropertyId = _task.Task.PropertyId;
            var response = await _customerService.GetProCustomer(requestData);

            // The status is compared without regard to case; any other status leaves CustomerData
            // as it was.
            if (response.Status.ToUpper() == UiStrings.Ok.ToUpper())
                CustomerData = response.Message.Customer;
            
        }

        /// <summary>
        /// Queries one page of the consumer's draft invoices for this pro. A count of 0 gives false
        /// and 1 gives true, which drives the add-to-existing-invoice button.
        /// </summary>
        private async Task SetExistingInvoiceButtonVisibility() 
        {

           var loadedInvoiceList = await _invoiceService.GetConsumerDraftInvoices(new GetConsumerInvoicesRequestData
            {
                ConsumerId = _task.Task.RelatedInfo.ConsumerId,
                ProId = _proId,
                PagingInfo=_pagingInfo
            });

            HasDraftInvoices = loadedInvoiceList.Message.Invoices.Count.Equals(0)?false:true;

           


        }
        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
        public bool HasDraftInvoices
        {
            get => _hasDraftInvoices;
            set
            {
                _hasDraftInvoices = value;
                    RaisePropertyChanged(() => HasDraftInvoices);
            }
        }

        /// <summary>
        /// Any CustomerData loaded by LoadProCustomer is replaced here by a record holding only the
        /// owner name as first name, an empty last name and the consumer id. A later ViewCustomer
        /// then opens that minimal record.
        /// </summary>
        private void DoAddTaskToExistingInvoice()
        {
            IsNavigating = true;
            Invoice.Task = _task;
            CustomerData = new ProCustomerData();
            CustomerData.FirstName = _task.Task.RelatedInfo.OwnerName;
            CustomerData.LastName = string.Empty;
            CustomerData.ConsumerId = _task.Task.RelatedInfo.ConsumerId;

            Invoice.ProCustomer = CustomerData;
            _navigationService.Navigate<CustomerInvoicesViewModel, HkInvoice>(Invoice);



        }

        /// <summary>
        /// Replaces any invoice lines already on the invoice with a single line made from this
        /// task's id and name, then sets the same minimal customer record as
        /// DoAddTaskToExistingInvoice.
        /// </summary>
        private void DoAddTaskToInvoice()
        {
            IsNavigating = true;
            InvoiceLineData invoiceLineData = new InvoiceLineData();
            invoiceLineData.TaskId = _task.Task.TaskId;
            invoiceLineData.Description = _task.Task.Name;

            List<InvoiceLineData> invoiceLines = new List<InvoiceLineData>();
            invoiceLines.Add(invoiceLineData);

      
            Invoice.Invoice.InvoiceLine = invoiceLines;

            CustomerData = new ProCustomerData();
            CustomerData.FirstName = _task.Task.RelatedInfo.OwnerName;
            CustomerData.LastName = string.Empty;
            CustomerData.ConsumerId = _task.Task.RelatedInfo.ConsumerId;

            Invoice.ProCustomer = CustomerData;

            _navigationService.Navigate<InvoiceMaintainViewModel, HkInvoice>(Invoice);
        }

        public static DeepLink DeepLinkInfo = new DeepLink("taskdetail");
        protected override void InitFromBundle(IMvxBundle bundle)
        {
            base.InitFromBundle(bundle);


            string jsonData = "";
            // TryGetValue leaves jsonData null when the key is absent, and IsNullOrEmpty covers
            // both that and an empty value.
            bundle.Data.TryGetValue("data", out jsonData);


            if (!String.IsNullOrEmpty(jsonData))
            {
                try
                {
                    // Expects a JSON object of string values. For example, {"taskId":"42"} fetches
                    // task 42 and prepares a new HkTask that wraps the returned message, with its
                    // other four arguments null.
                    var dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonData);
                    string taskId = null;
                    dict.TryGetValue("taskId", out taskId);
                    if (!String.IsNullOrEmpty(taskId))
                    {

                        // .Result blocks this thread until the task has been fetched. Any failure,
                        // including an unknown id or bad JSON, is reported by the catch below.
                        var result = _taskService.GetTaskForId(taskId);

                        Prepare(new HkTask(result.Result.Message, null,null,null,null));
                    }
                }
                catch (Exception ex)
                {
                    // Thrown on, so the navigation fails and the screen is not shown without a task.
                    InvokeOnMainThread(() => _dialogService.Alert(UiStrings.error, ApiClient.Instance.HandleApiException(ex.GetBaseException()).GetFormattedString(), UiStrings.Ok));
                    throw;
                }

            }


        }

        /// <summary>
        /// Example: a pro task with CanComplete true and a done status gives IsConsumerTask false,
        /// IsComplete true, IsEditableProTask false and IsNotCompleteProTask false, with the header
        /// "Completed Task". IsComplete is only ever set to true here, never back to false.
        /// </summary>
        public void SetScreenState()
        {
            IsConsumerTask = _task.ReadOnly;
            IsEditableProTask = _task.CanComplete;

            // A case-sensitive string comparison, so a null status counts as not done.
            if (ViewConstants.TaskDone.Equals(_task.Task.Status))
            {
                IsComplete = true;
            }

            IsNotCompleteProTask = !IsConsumerTask && !IsComplete;

            if (IsComplete)
            {
                IsEditableProTask = false;
                ViewOrComplete = "Completed Task";
            }
        }


        private bool _isConsumerTask;
        private bool _isEditableProTask;
        private bool _isNotCompleteProTask;
        

        public bool IsConsumerTask
        {
            get => _isConsumerTask;
            set => SetProperty(ref _isConsumerTask, value);
        }

        public bool IsEditableProTask
        {
            get => _isEditableProTask;
            set => SetProperty(ref _isEditableProTask, value);
        }

        public bool IsNotCompleteProTask
        {
            get => _isNotCompleteProTask;
            set => SetProperty(ref _isNotCompleteProTask, value);
        }


        private PagingInfo _pagingInfo;
        private bool _isView;
        private bool _isEdit;
        private string _taskRequestName;
        private string _taskRequestDate;
        private string _viewOrComplete;
        private bool _isComplete;

        public bool IsView
        {
            get => _isView;
            set => SetProperty(ref _isView, value);
        }

        public bool IsEdit
        {
            get => _isEdit;
            set => SetProperty(ref _isEdit, value);
        }

        public bool IsComplete
        {
            get => _isComplete;
            set => SetProperty(ref _isComplete, value);
        }

        public string TaskRequestName
        {
            get => _taskRequestName;
            set => SetProperty(ref _taskRequestName, value);
        }

        public string TaskRequestDate
        {
            get => _taskRequestDate;
            set => SetProperty(ref _taskRequestDate, value);
        }

        public string ViewOrComplete
        {
            get => _viewOrComplete;
            set => SetProperty(ref _viewOrComplete, value);
        }

        private void EditTask()
        {
            // Every method that sets IsEdit and IsView sets them to opposite values.
            IsEdit = true;
            IsView = false;
        }

        /// <summary>
        /// Copies the bound fields into the task model before saving. DoTaskEdit is not awaited, so
        /// the command returns at once.
        /// </summary>
        private void SaveEditTask()
        {
            _task.Task.Name = TaskName;
            _task.Task.Description = TaskDescription;

            DoTaskEdit();
        }

        /// <summary>
        /// On success, the media snapshot is refreshed, the view returns to view mode and the home
        /// task list is told to refresh. On failure, the exception is converted but not shown,
        /// IsBusy is cleared and edit mode stays on.
        /// </summary>
        private async Task DoTaskEdit()
        {
           
            IsBusy = true;
            try
            {
                var result = await _taskService.SaveTaskForPro(_task.Task);

              
                // A later cancel then restores the saved media instead of the media from Prepare.
                originalMedia.Clear();
                originalMedia.AddRange(_task.Task.RelatedInfo.TaskMedia);
                IsBusy = false;
                IsEdit = false;
                IsView = true;
                _messenger.Publish(new RefreshHomeTasksMessage(this));

            }
            catch (Exception ex)
            {
                var errorResponse = ApiClient.Instance.HandleApiException(ex);
                IsBusy = false;
            }
        }

        /// <summary>
        /// Reloads TaskName, TaskDescription and the media from the task and originalMedia, which
        /// discards anything typed into the bound fields.
        /// </summary>
        private void CancelEditTask()
        {

            LoadTask();
            IsEdit = false;
            IsView = true;
        }

        public void LoadTask()
        {

            TaskName = _task.Name;
            TaskDescription = _task.Description;

            LoadMedia(originalMedia);

        }

        public void BackPressed()
        {
            // In edit mode, back leaves edit mode instead of closing the screen.
            if (IsEdit)
            {
                CancelEditTask();

            }
            else
            {
                // Close is not awaited; the task list refresh is published straight after it is
                // requested.
                _navigationService.Close(this);
                _messenger.Publish(new RefreshTaskListMessage(this));
            }
        }

        /// <summary>
        /// async void because MvxCommand takes an Action, and the catch keeps exceptions from
        /// escaping. If the status update throws, the screen stays open and no refresh messages are
        /// sent.
        /// </summary>
        private async void MarkTaskComplete()
        {
            try
            {
                await UpdateTask(_task.Task.TaskId, ViewConstants.TaskDone);
                await _navigationService.Close(this);
                _messenger.Publish(new RefreshTaskListMessage(this));
                _messenger.Publish(new RefreshHomeTasksMessage(this));
                _messenger.Publish(new RefreshCustomerMessage(this, null));

            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private async Task UpdateTask(string taskId, string status)
        {
            await _taskService.UpdateTaskStatus(new UpdateTaskStatusRequestData()
            {
                TaskId = taskId,
                Status = status
            });
        }

        private void ViewCustomer()
        {
          
          

            // Null while LoadProCustomer is still waiting for its response, or after it got a
            // status other than OK.
            if (CustomerData == null)
            {
                _dialogService.Alert(UiStrings.error, UiStrings.could_not_load_customer, UiStrings.Ok);
                return;
            }

            IsNavigating = true;
            _navigationService.Navigate<CustomerViewViewModel, ProCustomerData>(CustomerData);
        }
    }
}
