/*
 * Sets up the invoice PDF preview. It overrides the base viewer's tab title and PDF API path, and
 * Prepare stores the invoice id passed in as RequiredId.
 */
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.ViewModels.Base;
using MvvmCross.Navigation;

namespace TalbeTo.Core.ViewModels.Invoices
{
	public class InvoiceViewPdfViewModel : BasePdfViewModel<string>, IBasePdfViewModel
	{
		public override string RequiredId { get; set; }
		public override string TabTitle { get; set; } = "Preview Invoice";
		public override string PdfApiUrl { get; set; } = "/v1/invoice/pdf/";

		public InvoiceViewPdfViewModel(IDownloadService downloadService, IAuthenticationService authService, IDialogService dialogService, IMvxNavigationService navigationService)
			: base(downloadService, authService, dialogService, navigationService)
		{

		}

		public override void Prepare(string parameter)
		{
			RequiredId = parameter;
		}
	}
}
