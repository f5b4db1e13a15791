/*
 * Full-screen viewer for a single video or image that the view model chooses. A video plays in a
 * VideoView with media controls while a progress dialog shows until the Prepared or Error event.
 * When the URL carries an HkCookie marker, the value after the marker is sent as a Cookie header
 * instead of staying in the URL. An image is downloaded with an HttpClient built on
 * SignedCookieHttpImageClientHandler, then shown in a zoomable PhotoView while IsBusy covers the
 * download.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Java.Util;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Locations;
using Android.Graphics;
using Android.Media;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Util;
using CyveVia.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using LanlaRia.Core.Utils;
using sollalix;

namespace CyveVia.Droid.Views
{
    public class BaseLargeMediaView<TViewModel> : BaseActivity<TViewModel> where TViewModel : LargeMediaViewModel
    {
        private VideoView _videoView;
        private ProgressDialog _progDailog;
        /// <summary>
        /// One client per activity instance, used only by DownloadImage.
        /// </summary>
        private HttpClient _client = new HttpClient(new SignedCookieHttpImageClientHandler());

        protected override int LayoutResource => Resource.Layout.base_large_media_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (this.ViewModel.IsVideo)
            {
                // This dialog is dismissed by PlayVideo or by the error handler.
                _progDailog = ProgressDialog.Show(this, "Please wait ...", "Retrieving data ...", true);
                _videoView = FindViewById<VideoView>(Resource.Id.SampleVideoView);
                SetVideoUri(_videoView);
                _videoView.Prepared += _videoView_Prepared;
                _videoView.Error += _videoView_Error;
                MediaController mediaController = new MediaController(this);
                mediaController.SetAnchorView(_videoView);
                mediaController.SetMediaPlayer(_videoView);
                _videoView.SetMediaController(mediaController);
            }
            else if (this.ViewModel.IsImage)
            {
                this.ViewModel.IsBusy = true;
                DownloadImage();
            }
        }

        private void SetVideoUri(VideoView videoView)
        {
            string url = this.ViewModel.VideoUrl;
            // URLs without the marker are passed to the VideoView unchanged.
            if(url.Contains("HkCookie="))
            {
                MassageRequestIfNeeded(videoView);
                return;
            }

            videoView.SetVideoURI(Android.Net.Uri.Parse(url));
        }

        private void MassageRequestIfNeeded(VideoView videoView)
        {
            string url = this.ViewModel.VideoUrl;
            string cookieHeader = "HkCookie=";
            int indexOfCookieHeader = url.IndexOf(cookieHeader, StringComparison.Ordinal);
            var cookie = System.Uri.UnescapeDataString(url.Substring(indexOfCookieHeader + cookieHeader.Length));

            url = url.Substring(0, indexOfCookieHeader - 1);

            var cookieHeaderCollection = new System.Collections.Generic.Dictionary<string, string>();
            // The cookie goes with the video request as a Cookie header instead of as part of the
            // URL.
            cookieHeaderCollection.Add("Cookie", cookie);
            videoView.SetVideoURI(
                Android.Net.Uri.Parse(url), 
                cookieHeaderCollection);
        }

        /// <summary>
        /// Called without await, so an exception from EnsureSuccessStatusCode or the network is
        /// handled here: IsBusy is cleared and a message is shown.
        /// </summary>
        private async Task DownloadImage()
        {
            byte[] bytes;
            try
            {
                // A non-success status throws from EnsureSuccessStatusCode, which leads to the
                // catch branch.
                var response = await this._client.GetAsync(this.ViewModel.LargeImageUrl);

                response.EnsureSuccessStatusCode();

                bytes = await response.Content.ReadAsByteArrayAsync();
            }
            catch (Exception)
            {
                this.ViewModel.IsBusy = false;
                Toast.MakeText(this, "Unable to load image.", ToastLength.Long).Show();
                return;
            }

            if (bytes != null && bytes.Length > 0)
            {
                using (var bitmap =
                    Android.Graphics.BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length))
                {
                    // The decoded bitmap is placed in the PhotoView, and an attacher adds zoom
                    // between 1x and 4x with a medium step of 2.5x. Update applies these settings.
                    var image = this.FindViewById<ImageViews.Photo.PhotoView>(Resource.Id.task_media_image_enlarged);
                    image.SetImageBitmap(bitmap);
                    var pAttacher = new ImageViews.Photo.PhotoViewAttacher(image);
                    pAttacher.MinimumScale = 1F;
                    pAttacher.MediumScale = 2.5F;
                    pAttacher.MaximumScale = 4F;
                    pAttacher.Zoomable = true;
                    pAttacher.Update();
                }

                this.ViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Dismisses the progress dialog before playback starts. It runs once the Prepared event
        /// fires.
        /// </summary>
        public void PlayVideo()
        {
            CloseProgressDialog();
            this._videoView.Start();
        }

        private void _videoView_Prepared(object sender, EventArgs args)
        {
            PlayVideo();
        }

        private void _videoView_Error(object sender, MediaPlayer.ErrorEventArgs args)
        {
            CloseProgressDialog();
            // The view model decides how to report the failure. This view only closes the dialog.
            this.ViewModel.ShowVideoErrorCommand.Execute();
        }

        private void CloseProgressDialog()
        {
            // The dialog exists only on the video path, so it may be null here.
            _progDailog?.Dismiss();
        }
    }
}
