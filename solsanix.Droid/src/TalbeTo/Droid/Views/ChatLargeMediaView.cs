/*
 * Shows a media item full screen; for video view models it plays the view model's URL in a
 * VideoView with standard playback controls. A progress dialog is shown first. It closes when the
 * player reports Prepared, where playback starts, or Error, where the view model's error command
 * runs. URLs carrying an HkCookie= parameter are split so that the trailing value is sent as a
 * Cookie request header instead of in the URL.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using jalretor.Core.ViewModels;
using solsanix;
using solsanix.Droid.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace TalbeTo.Droid.Views
{
    /// <summary>
    /// MvvmCross presents this view as its own activity; SingleTop reuses an instance already on
    /// top of the stack rather than stacking a second one.
    /// </summary>
    [MvxActivityPresentation]
    [Activity(Label = "Large Media", LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    internal class ChatLargeMediaView : BaseView<LargeMediaViewModel>
    {
        VideoView _videoView;
        /// <summary>
        /// Created only for video, so it stays null for other media.
        /// </summary>
        ProgressDialog _progDailog;

        protected override int LayoutResource => Resource.Layout.large_media_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (ViewModel.IsVideo)
            {
                // Indeterminate dialog shown before the URI is set, so it covers the whole load
                // until Prepared or Error.
                _progDailog = ProgressDialog.Show(this, "Please wait ...", "Retrieving data ...", true);
                _videoView = FindViewById<VideoView>(Resource.Id.video_view);
                SetVideoUri(_videoView);
                _videoView.Prepared += (sender, args) =>
                {
                    PlayVideo();
                };
                _videoView.Error += (sender, args) =>
                 {
                     CloseProgressDialog();
                     ViewModel.ShowVideoErrorCommand.Execute();
                 };
                var mediaController = new MediaController(this);
                mediaController.SetAnchorView(_videoView);
                mediaController.SetMediaPlayer(_videoView);
                _videoView.SetMediaController(mediaController);
            }
        }

        private void SetVideoUri(VideoView videoView)
        {
            var videoUrl = ViewModel.VideoUrl;
            if (videoUrl.Contains("HkCookie="))
            {
                MassageRequestIfNeeded(videoView);
            }
            else
            {
                videoView.SetVideoURI(Android.Net.Uri.Parse(videoUrl));
            }
        }

        /// <summary>
        /// Everything after the delimiter to the end of the URL becomes the unescaped cookie, and
        /// the URL is cut one character before the delimiter to drop its separator. Example:
        /// "v.mp4?HkCookie=a%3Db" has the delimiter at 6, so cookieIndex is 15, the cookie is "a=b"
        /// and the URL is the first 5 characters, "v.mp4".
        /// </summary>
        private void MassageRequestIfNeeded(VideoView videoView)
        {
            var videoUrl = ViewModel.VideoUrl;
            var delimiter = "HkCookie=";
            var cookieIndex = videoUrl.IndexOf(delimiter, System.StringComparison.Ordinal) + delimiter.Length;
            var cookie = System.Uri.UnescapeDataString(videoUrl.Substring(cookieIndex));

            videoUrl = videoUrl.Substring(0, cookieIndex - delimiter.Length - 1);
            var headers = new System.Collections.Generic.Dictionary<string, string>
            {
                { "Cookie", cookie}
            };
            videoView.SetVideoURI(Android.Net.Uri.Parse(videoUrl), headers);
        }

        public void PlayVideo()
        {
            CloseProgressDialog();
            _videoView.Start();
        }

        private void CloseProgressDialog()
        {
            // Null-conditional because the dialog exists only for video.
            _progDailog?.Dismiss();
        }
    }
}
