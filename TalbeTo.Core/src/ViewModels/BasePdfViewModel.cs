/*
 * Base for pages that show a downloaded PDF. Initialize awaits RetrievePdf, which fetches the file
 * from ApiServerUrl + PdfApiUrl + RequiredId with the current auth token, writes it to invoice.pdf
 * in the documents folder and exposes its location through PdfPath. Subclasses supply the URL
 * pieces by overriding the virtual properties, which are read when Initialize runs. IsBusy is set
 * in the constructor and cleared once a non-empty path arrives.
 */
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Services.Interfaces;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using CyveVia.Core.Constants;
using CyveVia.Core.Utils;
using System.IO;
using LanlaRia.Core.Models.Downloads;
using CyveVia.Core.ViewModels.Base;

namespace TalbeTo.Core.ViewModels
{
    public abstract class BasePdfViewModel<TParameter> : BaseViewModel<TParameter>
        where TParameter : class
    {
        protected readonly IDownloadService _downloadService;
        protected readonly IAuthenticationService _authService;
        protected readonly IDialogService _dialogService;
        protected readonly IMvxNavigationService _navigationService;
        private string _PdfPath;
        
        public IMvxCommand CloseInvoicePdfCommand { get; }
        
        public virtual string TabTitle { get; set; }
        public virtual string PdfApiUrl
        {
            get;set;
        }
        
        public virtual string RequiredId
        {
            get;set;
        }
        
        public BasePdfViewModel(IDownloadService downloadService, IAuthenticationService authService, IDialogService dialogService, IMvxNavigationService navigationService)
        {
            _downloadService = downloadService;
            _authService = authService;
            _dialogService = dialogService;
            _navigationService = navigationService;
            
            CloseInvoicePdfCommand = new MvxCommand(DoClosePdfView);
            IsBusy = true;
        }

        public async override Task Initialize()
        {
            await base.Initialize();
            await RetrievePdf();
        }
        
        protected void DoClosePdfView()
        {
            _navigationService.Close(this);
        }
        
        public string PdfPath
        {
            get
            {
                return _PdfPath; 
            }
            set
            {
                _PdfPath = value;
                RaisePropertyChanged(() => PdfPath);
                // &= can only clear IsBusy: a non-empty path turns true into false, an empty one
                // leaves it as it is, and nothing here sets it back to true.
                IsBusy &= string.IsNullOrEmpty(PdfPath);
            }
        }

        public async Task RetrievePdf()
        {
            // The download sits outside the try, so a failed request propagates out of Initialize,
            // while a failed write is only logged.
            GetFileFromUrlData result = await _downloadService.GetFileFromUrlAsync(LanlaRia.Core.Constants.ConfigurationConstants.ApiServerUrl + PdfApiUrl + RequiredId, _authService.GetAuthToken());
            
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            // Every retrieval reuses the same file name and deletes the previous file first, so
            // only the latest downloaded PDF stays on disk.
            string pdfFilePath = Path.Combine(path, "invoice.pdf");
            
            if (System.IO.File.Exists(pdfFilePath))
            {
                File.Delete(pdfFilePath);
                System.Console.WriteLine("File deleted : " + pdfFilePath);
            }

            try
            {
                File.WriteAllBytes(pdfFilePath, result.Data);
                System.Console.WriteLine("File saved : " + pdfFilePath);

                if (File.Exists(pdfFilePath))
                {
                    byte[] bytes = File.ReadAllBytes(pdfFilePath);
                    System.Console.WriteLine("File verified with bytes : " + bytes.Length + " = " + result.Size);
                }

                // iOS receives the plain file path; other platforms receive it as the file query
                // of a bundled HTML viewer page.
                if (SharedAppSettings.Platform == ViewConstants.IOS)
                {
                    PdfPath = pdfFilePath;
                }
                else
                {
                    PdfPath =
                        "file:///android_asset/pdfviewer/index.html?file=" + pdfFilePath;
                }
            }
            catch
            {
                // After a write failure PdfPath stays unset, so IsBusy stays true.
                System.Console.WriteLine("Unable to write file : " + pdfFilePath);
            }
        }
    }
}
