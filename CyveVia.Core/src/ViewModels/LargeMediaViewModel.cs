/*
 * Shows one media item full screen. Prepare picks image or video mode from the item's media type
 * and stores its URL, and views bind to the two flags and the two URLs. Any other media type
 * closes the screen at once. A video playback error raises an alert, and that alert is given
 * CloseLargeMedia as its callback.
 */
using LanlaRia.Core.Models;
using LanlaRia.Core.Services.Interfaces;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using static CyveVia.Core.Resources.UiStrings;
namespace CyveVia.Core.ViewModels
{
    public class LargeMediaViewModel: BaseViewModel<MediaData>
    {
        protected IMvxNavigationService NavigationService { get; }

        protected IDialogService DialogService { get; }
        private string _largeImageUrl = "https://dummyimage.com/600x400/000/fff&text=TP";
        private bool _isVideo;
        private bool _isImage;
        private string _videoUrl;

        public LargeMediaViewModel(IMvxNavigationService navigationService, IDialogService dialogService)
        {
            NavigationService = navigationService;
            DialogService = dialogService;
            CloseLargeMediaCommand = new MvxCommand(CloseLargeMedia);
            ShowVideoErrorCommand = new MvxCommand(ShowVidError);
        }

        public IMvxCommand CloseLargeMediaCommand { get; }
        public IMvxCommand ShowVideoErrorCommand { get; }

        /// <summary>
        /// Being async void, it can serve both as the synchronous command action and as the alert
        /// callback, but callers cannot await the close.
        /// </summary>
        public async void CloseLargeMedia()
        {
            await NavigationService.Close(this);
        }

        public void ShowVidError()
        {
            // Closing is handed to the dialog service as the alert's callback instead of happening
            // here.
            DialogService.AlertWithCallback(error_dialog, error_playing_video, Ok, CloseLargeMedia);
        }

        public string LargeImageUrl
        {
            get => _largeImageUrl;
            set
            {
                _largeImageUrl = value;
                RaisePropertyChanged(() => LargeImageUrl);
            }
        }
        public bool IsVideo
        {
            get => _isVideo;
            set
            {
                _isVideo = value;
                RaisePropertyChanged(() => IsVideo);
            }
        }
        public bool IsImage
        {
            get => _isImage;
            set
            {
                _isImage = value;
                RaisePropertyChanged(() => IsImage);
            }
        }
        public string VideoUrl
        {
            get => _videoUrl;
            set
            {
                _videoUrl = value;
                RaisePropertyChanged(() => VideoUrl);
            }
        }
        public override void Prepare(MediaData parameter)
        {
            // Only these exact MIME strings match. Example: "image/png" or "IMAGE/JPEG" fall to
            // the default case and close the screen.
            switch (parameter.MediaType)
            {
                case "image/jpeg":
                    // Both flags are set in each branch, so exactly one of image and video is
                    // marked.
                    IsImage = true;
                    IsVideo = false;
                    // The URL is read through Media.Url.Url, so a null Media or Url throws here.
                    LargeImageUrl = parameter.Media.Url.Url;
                    break;
                case "video/mp4":
                    IsImage = false;
                    IsVideo = true;
                    VideoUrl = parameter.Media.Url.Url;
                    break;
                default:
                    // The close is not awaited, so Prepare returns before the navigation
                    // completes.
                    NavigationService.Close(this);
                    break;
            }
        }
    }
}
