/*
 * Bottom sheet offering a camera option and a gallery option for the current screen. On inflation
 * it resolves the top activity through the IoC container and keeps it as an ICaptureMedia. Each
 * option's click asks that activity to start the capture or pick, then closes the sheet through
 * its view model.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CyveVia.Core.ViewModels;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.Design;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CyveVia.Droid.Views
{
    public abstract class BaseSheetView<TViewModel> : MvxBottomSheetDialogFragment<TViewModel> where TViewModel : SheetViewModel
    {
        private LinearLayout _selectImage;
        private LinearLayout _cameraImage;
        private ICaptureMedia _topActivity;

        protected BaseSheetView() : base() { }

        protected BaseSheetView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.bottom_sheet_layout, null);
            var currentActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
            // The as-cast yields null when the top activity does not implement ICaptureMedia, and
            // either click would then throw.
            _topActivity = currentActivity.Activity as ICaptureMedia;
            _selectImage = view.FindViewById<LinearLayout>(Resource.Id.GalleryLayout);
            _cameraImage = view.FindViewById<LinearLayout>(Resource.Id.CameraLayout);
            // The capture is started before the sheet closes, so the request belongs to the
            // activity rather than to this dialog.
            _cameraImage.Click += (e, v) =>
            {
                _topActivity.TakePicture();
                ViewModel.Close();
            };
            _selectImage.Click += (e, v) =>
            {
                _topActivity.PickMedia();
                ViewModel.Close();
            };
            return view;
        }
    }
}
