/*
 * Chat activity that shows a conversation in a reversed RecyclerView, sends text, reports typing
 * state and uploads media returned by other activities. Two binding-target properties react to
 * view-model changes: one forwards the loading flag to the scroll listener, and the other scrolls
 * to the newest message. The text box drives StartTyping and EndTyping through the isTyping flag,
 * which OnPause also checks. OnActivityResult turns camera, gallery and video results into byte
 * arrays for the view model's upload methods.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Text;
using Android.Views;
using Android.Widget;
using jalretor.Droid.Controls;
using jalretor.Core.ViewModels;
using MvvmCross.Binding;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System.IO;
using MvvmCross.Binding.BindingContext;
using static Android.Support.V7.Widget.RecyclerView;
using solsanix.Droid.TemplateSelectors;
using static Android.Net.Uri;
using Android.Net;
using Android.Graphics;
using Android.Provider;

namespace solsanix.Droid.Views
{
    [Activity (Label = "")]
    [MvxActivityPresentation]
    public class ChattingView : BaseView<ChattingViewModel>
    {
        RelativeLayout layout;
        MvxRecyclerView recyclerView;
        ChattingRecyclerViewOnScrollListener onScrollListener;
        LinearLayoutManager layoutManager;
        RelativeLayout newMessageView;
        string _forceScrollToBottom;
        bool initialized;
        bool isTyping;

        protected override int LayoutResource
        {
            get { return Resource.Layout.ChattingView; }
        }

       
        public string ForceScrollToBottom
        {
            get { return _forceScrollToBottom; }
            set {
                // The setter ignores the bound value and reads ViewModel.ForceScrollToBottom
                // directly. It acts only when the list has items.
                if (recyclerView != null && recyclerView.GetAdapter().ItemCount > 0 && this.ViewModel.ForceScrollToBottom)
                {
                    int currentPosition = layoutManager.FindLastCompletelyVisibleItemPosition();
                    // With the reversed layout, position 0 sits at the bottom, so a last fully
                    // visible position of 0 means the newest message is already shown. Otherwise
                    // the list jumps to 0 and the view-model flag is reset.
                    if (currentPosition != 0)
                    {
                        RunOnUiThread(async () => {

                            recyclerView.ScrollToPosition(0);
                        });
                        this.ViewModel.ForceScrollToBottom = false;
                    }
                }
            }
        }

        bool _isLoading;
        public bool IsTableLoading {
            get { return this._isLoading; }
            set {
                if (onScrollListener != null)
                {
                    // The bound value is ignored. The listener's IsLoading is copied from the view
                    // model so it does not fetch again while a load is running.
                    onScrollListener.IsLoading = this.ViewModel.IsLoading;
                }
            }
        }



        public override void OnContentChanged()
        {
            base.OnContentChanged();
        }


     

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The base OnCreate sets the content view, so every FindViewById below depends on it
            // running first.
            base.OnCreate(savedInstanceState);

            layout = FindViewById<RelativeLayout>(Resource.Id.focusLayout);
            newMessageView = FindViewById<RelativeLayout>(Resource.Id.scroll_down_with_message_count_view);


            newMessageView.Click += (sender, e) => {
                ViewModel.DoScrollToTheBottom();
            };

         
            recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recycler_group_chat);

            if (recyclerView != null)
            {
                RunOnUiThread(async () => {
                    // This call is posted to the UI thread and relies on the adapter already
                    // existing on the recycler view.
                    recyclerView.GetAdapter().RegisterAdapterDataObserver(new CustomObserver());
                });

               
                recyclerView.HasFixedSize = true;
                layoutManager = new solsanix.Views.CustomLinearLayoutManager(this);
                // ReverseLayout places position 0 at the bottom. The scroll-to-bottom logic and
                // the scroll listener's direction checks rely on this.
                layoutManager.ReverseLayout = true;
                recyclerView.SetLayoutManager(layoutManager);

                onScrollListener = new ChattingRecyclerViewOnScrollListener(layoutManager);
                // LoadMoreCommand runs when scrolling nears the oldest items.
                // ResetNewMessageCommand runs when the list settles at the bottom.
                onScrollListener.FetchCommand = ViewModel.LoadMoreCommand;
                onScrollListener.ResetNewMessageCommand = this.ViewModel.ResetNewMessageCommand;
                recyclerView.AddOnScrollListener(onScrollListener);
                recyclerView.AddOnLayoutChangeListener(new ChangeListener(recyclerView));
            }


            ImageButton sendButton = FindViewById<ImageButton>(Resource.Id.button_group_chat_send);
            EditText textMessage = FindViewById<EditText>(Resource.Id.edittext_group_chat_message);
            sendButton.Click += delegate {

                ViewModel.SendTextMessageCommand.Execute(textMessage.Text);
                HideSoftKeyboard();

                // Clearing the text raises TextChanged with an empty string, which calls EndTyping
                // before isTyping is set false here.
                textMessage.Text = "";
            

                isTyping = false;
            };

            var set = this.CreateBindingSet<ChattingView, ChattingViewModel >();

            // One-way bindings push view-model changes into the IsTableLoading and
            // ForceScrollToBottom setters.
            set.Bind(this).For(v => v.IsTableLoading).To(item => item.IsLoading).OneWay();
            set.Bind(this).For(v => v.ForceScrollToBottom).To(item => item.ForceScrollToBottom).OneWay();

            set.Apply();

            EditText mMessageEditText = FindViewById<EditText>(Resource.Id.edittext_group_chat_message);

            mMessageEditText.TextChanged += (sender, e) => {

                string newText = mMessageEditText.Text.ToString().Trim();

                // Whitespace-only text counts as empty after Trim, so it ends typing too.
                if (string.IsNullOrEmpty(newText))
                {
                    // stop typing indicator
                    ViewModel.EndTyping();

                    isTyping = false;

                    return;
                }

                else if (!isTyping)
                {
                    // start typing indicator

                    ViewModel.StartTyping();

                    isTyping = true;
                }



            };

        }

        protected override void OnResume()
        {
            layout.RequestFocus();
            base.OnResume();

        }

        protected override void OnPause()
        {
            base.OnPause();

            // Ends the typing indicator when the screen goes to the background mid-message.
            if (this.isTyping)
            {
                this.ViewModel.EndTyping();
            }
        }


        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
           
            MemoryStream ms = new MemoryStream();
            Bitmap myBitmap = null;

            switch (requestCode)
            {
                // Code 1 reads the chosen video's file from its media path and uploads all of its
                // bytes.
                case 1:
                    if (resultCode == Result.Ok)
                    {
                        var selectedVideo = data.Data;

                        var videosPath = getVideoPathFromURI(selectedVideo);


                        ms = new MemoryStream(System.IO.File.ReadAllBytes(videosPath));
                        this.ViewModel.UploadVideo(ms.ToArray());
                    }
                    break;
                case 2:
                    if (resultCode == Result.Ok)
                    {
                        var extras = data.Extras;
                        // Code 2 is the camera request from BottomSheetView. The photo arrives as
                        // a bitmap in the "data" extra and is recompressed as JPEG at quality 100.
                        myBitmap = (Bitmap)extras.Get("data");
                        myBitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, ms);
                        this.ViewModel.UploadCameraImage(ms.ToArray());
                    }
                    break;
                case 3:
                    if (resultCode == Result.Ok)
                    {
                        var selectedImage = data.Data;

                        // Code 3 is the gallery pick, and the URI text decides the branch. A URI
                        // containing neither "image" nor "video" does nothing.
                        if (selectedImage.ToString().Contains("image") ){
                            try
                            {
                                var selectedImageUri = data.Data.NormalizeScheme();
                                var bytes = File.ReadAllBytes(getImagePathFromURI(selectedImageUri));

                                // The size check uses the byte count of the file at the media
                                // path, before the bitmap is decoded and recompressed.
                                if (this.ViewModel.IsValidFileSize(bytes.Length))
                                {
                                    BitmapFactory.Options bitmapOptions = new BitmapFactory.Options();
                                    bitmapOptions.InPreferredConfig = Bitmap.Config.Argb8888;
                                    var btmap = MediaStore.Images.Media.GetBitmap(ContentResolver, selectedImageUri);
                                    btmap.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 100, ms);
                                    this.ViewModel.UploadSelectedImage(ms.ToArray());
                                }
                            }
                            catch (Exception e)
                            {
                                // Any failure while reading, checking or decoding is shown as a
                                // toast with the exception message.
                                Toast.MakeText(this, e.Message, ToastLength.Long).Show();
                            }
                        }
                        else if (selectedImage.ToString().Contains("video"))
                        {
                            try
                            {
                                var videosPath = getVideoPathFromURI(selectedImage);


                                // Length is clamped to int.MaxValue before the check, so a
                                // 3,000,000,000-byte file is tested as 2,147,483,647.
                                if (this.ViewModel.IsValidFileSize((int)Math.Min(new FileInfo(videosPath).Length, int.MaxValue)))
                                {
                                    ms = new MemoryStream(System.IO.File.ReadAllBytes(videosPath));
                                    this.ViewModel.UploadVideo(ms.ToArray());
                                }
                            }
                            catch (Exception e)
                            {
                                Toast.MakeText(this, e.Message, ToastLength.Long).Show();
                            }
                        }
                    }
                    break;
            }          
        }


        public string getImagePathFromURI(Android.Net.Uri contentUri)
        {
            // Reads the file path from the media store's _data column of the first row.
            // GetColumnIndexOrThrow throws if that column is absent.
            var imageCursor = ContentResolver.Query(contentUri, new[] { "_data" }, null, null, null);
            int columnIndex = imageCursor.GetColumnIndexOrThrow("_data");
            imageCursor.MoveToFirst();

            return imageCursor.GetString(columnIndex);
        }

        public string getVideoPathFromURI(Android.Net.Uri contentUri)
        {
            // Same lookup as the image path, used for videos.
            var videoCursor = ContentResolver.Query(contentUri, new[] { "_data" }, null, null, null);
            int columnIndex = videoCursor.GetColumnIndexOrThrow("_data");
            videoCursor.MoveToFirst();
            return videoCursor.GetString(columnIndex);
        }
    }
}
