/*
 * Shows a customer list used to pick the customer for an invoice. Tapping a customer closes the
 * screen and returns that customer's data. Cancelling closes it with no result. Both add buttons
 * run the inherited add-customer action. Chat is hidden, and the chat command only shows an alert
 * with the customer's name. Paging is switched on with this instance as the pager, and it passes
 * each next-page task through unchanged.
 */
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.ViewModels.Customers;
using TalbeTo.Core.Services.Interfaces;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace TalbeTo.Core.ViewModels.Invoices
{
	/// <summary>
	/// Implementing Pager means SetNextPageNotifier must be present. Here it returns its argument
	/// as is.
	/// </summary>
	public class InvoiceCustomerListViewModel : CustomerListViewModel<ProCustomerData, ProCustomerData>, Pager
	{
		private readonly IDialogService _dialogService;
		private readonly IMvxNavigationService _navigationService;
		private readonly ICustomerService _customerService;
		private readonly IMvxMessenger _messenger;
		private readonly ICustomerEventHandlerService _customerEventsService;
		private readonly IMemoryCacheService _cacheService;

		public IMvxCommand<CustomerViewModel> ViewCustomerCommand { get; }
		public IMvxCommand<CustomerViewModel> ChatToCustomerCommand { get; }
		public IMvxAsyncCommand AddNewCustomerCommand { get; }
		public IMvxAsyncCommand AddNewInvoiceCustomerCommand { get; }
		public IMvxCommand CancelCustomerSelectCommand { get; }

		public InvoiceCustomerListViewModel(IDialogService dialogService,
											IMvxNavigationService navigationService,
											IMemoryCacheService cacheService,
											ICustomerService customerService,
											IMvxMessenger messenger,
											ICustomerEventHandlerService customerEventsService)
												: base(dialogService, navigationService, cacheService, customerService, messenger, customerEventsService)
		{
			_dialogService = dialogService;
			_customerService = customerService;
			_navigationService = navigationService;
			_messenger = messenger;
			_customerEventsService = customerEventsService;
			_cacheService = cacheService;

			// "View" here selects: ViewCustomer closes this screen with the customer's data as the
			// result.
			ViewCustomerCommand = new MvxCommand<CustomerViewModel>(ViewCustomer);
			ChatToCustomerCommand = new MvxCommand<CustomerViewModel>(ChatToCustomer);
			AddNewCustomerCommand = new MvxAsyncCommand(DoAddNewCustomer);
			CancelCustomerSelectCommand = new MvxCommand(DoCancelCustomerSelect);

			// Both add commands run the same inherited DoAddNewCustomer.
			AddNewInvoiceCustomerCommand = new MvxAsyncCommand(DoAddNewCustomer);


			this.EnablePaging(this, 999999);
			// Set in the constructor, before any list is shown.
			base.DontDisplayChat = true;
		}

		private void ViewCustomer(CustomerViewModel item)
		{
			// The result is the ProCustomerData behind the tapped row.
			_navigationService.Close(this, item.Data);
		}

		private void ChatToCustomer(CustomerViewModel item)
		{
			_dialogService.Alert("Customer Chat Selected", item.Name, "OK");
		}

		private void DoCancelCustomerSelect()
		{
			// Closes without a result value.
			_navigationService.Close(this);
		}

		public MvxNotifyTask SetNextPageNotifier(MvxNotifyTask task)
		{
			return task;
		}
	}
}
