/*
 * Sets up the shared PDF preview view model for receipts. It overrides the base class's tab title,
 * API path and required id, and takes that id from the string passed in when navigating to this
 * screen.
 */
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.ViewModels.Base;
using MvvmCross.Navigation;

namespace TalbeTo.Core.ViewModels
{
    public class SubscriptionHistoryPdfViewModel : BasePdfViewModel<string>, IBasePdfViewModel
    {
        public override string RequiredId { get; set; }
        public override string TabTitle { get; set; } = "Preview Receipt";
        public override string PdfApiUrl { get; set; } = "/v1/receipt/pdf/";

        public SubscriptionHistoryPdfViewModel(
            IDownloadService downloadService,
            IAuthenticationService authService,
            LanlaRia.Core.Services.Interfaces.IDialogService dialogService,
            IMvxNavigationService navigationService
        ) : base(downloadService, authService, dialogService, navigationService)
        {
        }

        public override void Prepare(string parameter)
        {
            // The navigation parameter is stored as given, with no check for null or empty.
            RequiredId = parameter;
        }
    }
}
