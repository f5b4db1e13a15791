/*
 * The concrete customers tab, built on the shared customer list base. It adds commands to open a
 * customer or start a chat, plus the navigation bar values. Its constructor sets the commands,
 * calls EnablePaging with itself, turns chat on through the user service and allows the chat
 * button. ViewAppeared allows the button again each time the view shows. Several properties and
 * SetRefreshNotifier redeclare same-named base members, so code typed as CustomersViewModel
 * reaches these copies instead of the base ones.
 */
using FFImageLoading;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Services.Interfaces;
using LanlaRia.Core.Utils;
using TalbeTo.Core.Resources;
using TalbeTo.Core.Services.Interfaces;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using TalbeTo.Core.ViewModels.Base;

namespace TalbeTo.Core.ViewModels.Customers
{
    public class CustomersViewModel : CustomerListViewModel<Object,Object>, Pager, INavigationBarViewModel
    {
        private readonly IDialogService _dialogService;
        private readonly IMvxNavigationService _navigationService;
        private readonly ICustomerService _customerService;
        private readonly IMvxMessenger _messenger;
        private readonly ICustomerEventHandlerService _customerEventsService;
        private readonly IMemoryCacheService _cacheService;
        private readonly MvxSubscriptionToken _token;
        private readonly IUserService _userService;

        public IMvxCommand AddNewCustomerCommand { get; }
        public IMvxCommand<CustomerViewModel> ViewCustomerCommand { get; }
        public IMvxCommand<CustomerViewModel> ChatToCustomerCommand { get; }
        public string TabTitle { get => UiStrings.customers; }
        /// <summary>
        /// Hides the base property. It is assigned below to the base's DoAddNewCustomer, so both
        /// copies run the same add flow.
        /// </summary>
        public IMvxAsyncCommand NavBarRightActionCommand { get; set; }

        public IMvxViewModel ParentViewModel { get; set; }
        /// <summary>
        /// Navigation bar values: no image file and no badge counter.
        /// </summary>
        public string ImageFileName => null;
        public string BadgeCounter { get => null; }
        public string NavBarRightText { get; set; } = "Add New";

        public CustomersViewModel(
            IUserService userService,
            IDialogService dialogService,
            IMvxNavigationService navigationService,
            IMemoryCacheService cacheService,
            ICustomerService customerService,
            IMvxMessenger messenger,
            ICustomerEventHandlerService customerEventsService)
            :base(dialogService, navigationService, cacheService, customerService, messenger, customerEventsService)
        {
            _dialogService = dialogService;
            _customerService = customerService;
            _navigationService = navigationService;
            _messenger = messenger;
            _customerEventsService = customerEventsService;
            _cacheService = cacheService;

            _userService = userService;

            ViewCustomerCommand = new MvxCommand<CustomerViewModel>(ViewCustomer);
            ChatToCustomerCommand = new MvxCommand<CustomerViewModel>(ChatToCustomer);
            NavBarRightActionCommand = new MvxAsyncCommand(DoAddNewCustomer);

            // Passes this instance as the pager to the base EnablePaging.
            EnablePaging(this, 999999);
            // With this false, chat icons depend only on each customer's IsRegisteredUser when
            // rows are built.
            DontDisplayChat = false;
            EnableChat(_userService);
            ChatHelper.CanClickChatButton = true;
        }
        public override void ViewAppeared()
        {
            // Allows the chat button again each time the view appears.
            base.ViewAppeared();
            ChatHelper.CanClickChatButton = true;
        }

        public MvxNotifyTask RefreshNotifier { get; private set; }
        public MvxNotifyTask SetRefreshNotifier(MvxNotifyTask task)
        {
            RefreshNotifier = task;
            RaisePropertyChanged(() => RefreshNotifier);
            return RefreshNotifier;
        }

        /// <summary>
        /// Returns the task unchanged without storing or announcing it, unlike SetRefreshNotifier.
        /// </summary>
        public MvxNotifyTask SetNextPageNotifier(MvxNotifyTask task)
        {
            return task;
        }

        /// <summary>
        /// ParentViewModel must be a LandingViewModel: otherwise the as-cast gives null and setting
        /// IsNavigating throws. The navigation to the customer's details is started but not
        /// awaited.
        /// </summary>
        private void ViewCustomer(CustomerViewModel item)
        {
            (ParentViewModel as LandingViewModel).IsNavigating = true;
            _navigationService.Navigate<CustomerViewViewModel, ProCustomerData>(item.Data);
        }
        /// <summary>
        /// Shows only an alert naming the customer.
        /// </summary>
        private void ChatToCustomer(CustomerViewModel item)
        {
            _dialogService.Alert("Customer Chat Selected", item.Name, "OK");
        }
    }
}
