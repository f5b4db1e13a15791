using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using jalretor.Core.Services.Interfaces;
using jalretor.Core.ViewModels.Messages;

namespace jalretor.Core.ViewModels
{
    /// <summary>Shows a file message's image or video; a video url may carry an HkCookie= value.</summary>
    public class LargeMediaViewModel : MvxViewModel<FileMessageBase>
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly IDialogService _dialogService;

        public LargeMediaViewModel(IMvxNavigationService navigationService, IDialogService dialogService)
        {
            _navigationService = navigationService;
            _dialogService = dialogService;
            CloseCommand = new MvxAsyncCommand(() => _navigationService.Close(this));
            ShowVideoErrorCommand = new MvxCommand(() => _dialogService.AlertWithCallback("Error", "The video cannot be played.", "OK", () => CloseCommand.Execute()));
        }

        public bool IsVideo { get; private set; }
        public string VideoUrl { get; private set; }
        public string ImageUrl { get; private set; }

        public IMvxAsyncCommand CloseCommand { get; }
        public IMvxCommand ShowVideoErrorCommand { get; }

        public override void Prepare(FileMessageBase parameter)
        {
            IsVideo = parameter.IsVideo;
            VideoUrl = IsVideo ? parameter.Url : null;
            ImageUrl = IsVideo ? null : parameter.Url;
        }
    }
}
