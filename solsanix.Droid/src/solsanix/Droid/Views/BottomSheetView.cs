/*
 * Bottom sheet that lets the user pick an image from the gallery or take a photo, asking for
 * runtime permissions first. Each button checks permissions on the top activity. If they are
 * missing, the fragment requests them with a request code, and OnRequestPermissionsResult picks up
 * that code and launches the matching intent. Intents are started on the top activity with codes 2
 * (camera) and 3 (picker), so the results arrive in that activity's OnActivityResult rather than
 * here. The sheet dismisses itself after launching.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.Design;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace solsanix.Droid.Views
{
    public class BottomSheetView : MvxBottomSheetDialogFragment<jalretor.Core.ViewModels.BottomSheetViewModel>
    {
        LinearLayout _selectImage;
        LinearLayout _cameraImage;

        Android.App.Activity _topActivity;
     
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var root = this.BindingInflate(Resource.Layout.chat_bottom_sheet_layout, null);

            _selectImage = root.FindViewById<LinearLayout>(Resource.Id.GalleryLayout);
            _cameraImage = root.FindViewById<LinearLayout>(Resource.Id.CameraLayout);

            // The camera uses request code 4, which OnRequestPermissionsResult handles by taking
            // the photo. The gallery path uses code 6.
            _cameraImage.Click += (e, v) => {  CheckCameraPermissions(global::Android.Manifest.Permission.Camera,4);  };
            _selectImage.Click += (e, v) => { CheckFilePermissions(); };

            return root;
        }

        private Android.App.Activity GetTopActivity()
        {
            // The activity is resolved from the MvvmCross IoC container once and cached for later
            // calls, so a later change of top activity is not picked up.
            if (_topActivity == null)
            {
                var topRunningActivity = MvvmCross.Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
                _topActivity = topRunningActivity.Activity;
            }
            return _topActivity;
        }

        void DispatchTakeCameraIntent()
        {
            var activity = this.GetTopActivity();

            Intent cameraIntent = new Intent(Android.Provider.MediaStore.ActionImageCapture);
            // ResolveActivity returns null when no app can handle the capture. In that case
            // nothing is started, but the sheet is still dismissed.
            if (cameraIntent.ResolveActivity(activity.PackageManager) != null)
            {
                // ChattingView.OnActivityResult reads code 2 as a camera result carrying a bitmap
                // in its extras.
                activity.StartActivityForResult(cameraIntent, 2);
            }

            Dismiss();
        }

      


        void DispatchSelectImageIntent()
        {

            var activity = this.GetTopActivity();
            Intent i = new Intent(Intent.ActionPick,
                    Android.Provider.MediaStore.Images.Media.ExternalContentUri);
            // The wildcard MIME type lets the picker return videos as well as images.
            // ChattingView's result handler branches on the returned URI.
            i.SetType("*/*");
            if (i.ResolveActivity(activity.PackageManager) != null)
            {
                activity.StartActivityForResult(i, 3);
            }

            this.Dismiss();
        }


        public void CheckCameraPermissions(string permissionType, int appDefinedConstant)
        {
            string[] permissions = { permissionType };
            var activity = this.GetTopActivity();

            // Only the single permission passed in is checked. When it is granted, the photo
            // intent starts immediately without a request round-trip.
            if (activity.CheckSelfPermission(permissionType) != (int)Android.Content.PM.Permission.Granted)
            {
                this.RequestPermissions(permissions, appDefinedConstant);
            }
            else
            {
                DispatchTakeCameraIntent();
            }
        }

        public void CheckFilePermissions()
        {
            var activity = this.GetTopActivity();
            string[] permissions = { Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.WriteExternalStorage };
            string[] readPermission = { Android.Manifest.Permission.ReadExternalStorage };
            string[] writePermission = { Android.Manifest.Permission.WriteExternalStorage };
            // If both are missing, both are requested. If exactly one is missing, just that one is
            // requested. If all are granted, the picker opens directly. Every request uses code 6.
            if (activity.CheckSelfPermission(Android.Manifest.Permission.ReadExternalStorage) != (int)Android.Content.PM.Permission.Granted
                && activity.CheckSelfPermission(Android.Manifest.Permission.WriteExternalStorage) != (int)Android.Content.PM.Permission.Granted)
            {
                this.RequestPermissions(permissions, 6);
            }
            else if (activity.CheckSelfPermission(Android.Manifest.Permission.ReadExternalStorage) != (int)Android.Content.PM.Permission.Granted)
            {
                this.RequestPermissions(readPermission, 6);
            }
            else if (activity.CheckSelfPermission(Android.Manifest.Permission.WriteExternalStorage) != (int)Android.Content.PM.Permission.Granted)
            {
                this.RequestPermissions(writePermission, 6);
            }
            else
            {
                DispatchSelectImageIntent();
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            var activity = this.GetTopActivity();
            string[] permissionsBoth = { Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.WriteExternalStorage };
            switch (requestCode)
            {
                case 4: //camera permission result
                    // Only the first result is inspected. A denial shows a toast instead of
                    // starting the camera.
                    if (grantResults[0] == Android.Content.PM.Permission.Granted)
                    {
                        DispatchTakeCameraIntent();
                    }
                    else
                    {
                        Toast.MakeText(activity, "Cannot take photo without camera permissions", ToastLength.Long).Show();
                    }
                    break;
                case 5: //camera and file permission result
                    if (grantResults[0] == Android.Content.PM.Permission.Granted)
                    {
                        // After the camera is granted, storage is requested with code 7 only when
                        // both read and write are missing.
                        if (activity.CheckSelfPermission(Android.Manifest.Permission.ReadExternalStorage) != (int)Android.Content.PM.Permission.Granted
                            && activity.CheckSelfPermission(Android.Manifest.Permission.WriteExternalStorage) != (int)Android.Content.PM.Permission.Granted)
                        {
                            this.RequestPermissions(permissionsBoth, 7);
                        }
                    }
                    else
                    {
                        Toast.MakeText(activity, "Cannot take video without camera and file permissions", ToastLength.Long).Show();
                    }
                    break;
                case 6: //file permission only result (For GALLERY)
                    // For a combined read and write request, the first entry is the read
                    // permission, so that result alone decides whether the picker opens.
                    if (grantResults[0] == Android.Content.PM.Permission.Granted)
                    {
                        DispatchSelectImageIntent();
                    }
                    else
                    {
                        Toast.MakeText(activity, "Cannot select image without file permissions", ToastLength.Long).Show();
                    }
                    break;
                case 7: //file permission only result for video
                    // Code 7 only reports a denial. A grant starts nothing here.
                    if (grantResults[0] != Android.Content.PM.Permission.Granted)
                    {
                        Toast.MakeText(activity, "Cannot take video without file permissions", ToastLength.Long).Show();

                    }
                    break;
            }
        }

    }
}
