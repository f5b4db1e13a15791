/*
 * Base activity that starts camera, video capture and media picking, and runs contacts and
 * location access only after the matching Android runtime permissions. Each public entry point
 * checks its permissions and either starts the action or requests them. OnRequestPermissionsResult
 * then continues the same action by request code. The capture and pick methods are guarded by the
 * view model's IsNavigating flag. Subclasses receive contacts and location access through the two
 * virtual hooks.
 */
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Android.Widget;
using CyveVia.Core.ViewModels;
using MvvmCross.ViewModels;
using Android;
using CyveVia.Core.ViewModels.Base;

namespace CyveVia.Droid.Views
{
    public abstract class BaseMediaActivity<TViewModel> : BaseActivity<TViewModel>, ICaptureMedia
        where TViewModel : class, IMvxViewModel, IBaseViewModel
    {
        /// <summary>
        /// Codes 1 to 3 identify StartActivityForResult requests and 4 to 9 identify permission
        /// requests. Subclasses that add codes must avoid this range.
        /// </summary>
        public const int RequestVideoCapture = 1;
        public const int RequestImageCapture = 2;
        public const int RequestPickImage = 3;
        public const int RequestCameraPermission = 4;
        public const int RequestVideoPermission = 5;
        public const int RequestFilePermission = 6;
        public const int RequestFileVideoPermission = 7;
        public const int RequestLocationPermission = 8;
        public const int RequestContactsPermission = 9;

        public void TakePicture()
        {
            // IsNavigating is set before a permission prompt or intent starts, so a second call is
            // ignored until something else clears the flag.
            if (this.ViewModel.IsNavigating)
            {
                return;
            }

            this.ViewModel.IsNavigating = true;

            var permission = Manifest.Permission.Camera;

            if (CheckSelfPermission(permission) != Permission.Granted)
            {
                RequestPermissions(new[] { permission }, RequestCameraPermission);
            }
            else
            {
                DispatchTakeCameraIntent();
            }
        }

        /// <summary>
        /// Video asks only for the camera permission here. Storage is checked once the camera
        /// permission is granted, in OnRequestPermissionsResult.
        /// </summary>
        public void TakeVideo()
        {
            if (this.ViewModel.IsNavigating)
            {
                return;
            }

            this.ViewModel.IsNavigating = true;

            var permission = Manifest.Permission.Camera;

            if (CheckSelfPermission(permission) != Permission.Granted)
            {
                RequestPermissions(new[] { permission }, RequestVideoPermission);
            }
            else
            {
                DispatchTakeVideoIntent();
            }
        }

        public void PickMedia()
        {
            if (this.ViewModel.IsNavigating)
            {
                return;
            }

            this.ViewModel.IsNavigating = true;

            var read = Manifest.Permission.ReadExternalStorage;
            var write = Manifest.Permission.WriteExternalStorage;
            var readPermissions = new[] { read, write };
            var readPermission = new[] { read };
            var writePermission = new[] { write };

            // Both storage permissions are requested together when both are missing, otherwise
            // only the missing one. Every case uses RequestFilePermission, so the same result
            // handler continues.
            if ((CheckSelfPermission(read) != Permission.Granted) && (CheckSelfPermission(write) != Permission.Granted))
            {
                RequestPermissions(readPermissions, RequestFilePermission);
            }
            else if (CheckSelfPermission(read) != Permission.Granted)
            {
                RequestPermissions(readPermission, RequestFilePermission);
            }
            else if (CheckSelfPermission(write) != Permission.Granted)
            {
                RequestPermissions(writePermission, RequestFilePermission);
            }
            else
            {
                DispatchSelectImageIntent();
            }
        }

        /// <summary>
        /// Unlike the capture methods, this has no IsNavigating guard.
        /// </summary>
        public void LoadContacts()
        {
            var contactsPermission = Manifest.Permission.ReadContacts;

            if (CheckSelfPermission(contactsPermission) != Permission.Granted)
            {
                RequestPermissions(new[] { contactsPermission }, RequestContactsPermission);
            }
            else
            {
                this.LoadContactsPermissionGranted();
            }
        }

        public void GetLocation()
        {
            // Follows the same both-or-one request pattern as PickMedia, using
            // RequestLocationPermission.
            var fineLocation = Manifest.Permission.AccessFineLocation;
            var corseLocation = Manifest.Permission.AccessCoarseLocation;
            var locationPermissions = new[] { fineLocation, corseLocation };
            var fineLocationPermission = new[] { fineLocation };
            var corseLocationPermission = new[] { corseLocation  };

            if ((CheckSelfPermission(fineLocation) != Permission.Granted) && (CheckSelfPermission(corseLocation) != Permission.Granted))
            {
                RequestPermissions(locationPermissions, RequestLocationPermission);
            }
            else if (CheckSelfPermission(fineLocation) != Permission.Granted)
            {
                RequestPermissions(fineLocationPermission, RequestLocationPermission);
            }
            else if (CheckSelfPermission(corseLocation) != Permission.Granted)
            {
                RequestPermissions(corseLocationPermission, RequestLocationPermission);
            }
            else
            {
                this.GetLocationPermissionGranted();
            }
        }

        /// <summary>
        /// Empty by default. Subclasses override it to act once location permission is granted,
        /// whether it was already held or granted in the result callback.
        /// </summary>
        public virtual void GetLocationPermissionGranted()
        {
        }

        /// <summary>
        /// Empty by default. Subclasses override it to read contacts after the permission is
        /// granted.
        /// </summary>
        public virtual void LoadContactsPermissionGranted()
        {
        }

        private void DispatchTakeVideoIntent()
        {
            var takeVideoIntent = new Intent(MediaStore.ActionVideoCapture);
            // Limits recording to 30 seconds, and a quality of 0 asks the capture app for low
            // quality.
            takeVideoIntent.PutExtra(MediaStore.ExtraDurationLimit, 30);
            takeVideoIntent.PutExtra(MediaStore.ExtraVideoQuality, 0);

            // If no app can handle the intent, nothing is started.
            if (takeVideoIntent.ResolveActivity(PackageManager) != null)
            {
                StartActivityForResult(takeVideoIntent, RequestVideoCapture);
            }
        }

        private void DispatchTakeCameraIntent()
        {
            Intent takePictureIntent = new Intent(MediaStore.ActionImageCapture);

            if (takePictureIntent.ResolveActivity(PackageManager) != null)
            {
                StartActivityForResult(takePictureIntent, RequestImageCapture);
            }
        }

        private void DispatchSelectImageIntent()
        {
            // Both images and videos are offered in the picker.
            var type = "image/* video/*";
            Intent getContentIntent = new Intent(Intent.ActionPick, MediaStore.Images.Media.ExternalContentUri);
            getContentIntent.SetType(type);

            if (getContentIntent.ResolveActivity(PackageManager) != null)
            {
                StartActivityForResult(getContentIntent, RequestPickImage);
            }
        }

        /// <summary>
        /// Only grantResults[0] is checked, so with two permissions requested the second one's
        /// answer is ignored; an empty result array is ignored.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            if (grantResults == null || grantResults.Length == 0)
            {
                return;
            }

            switch (requestCode)
            {
                case RequestCameraPermission:

                    // Only the first result is checked, because this code always requests a single
                    // permission.
                    if (grantResults[0] == Permission.Granted)
                    {
                        this.DispatchTakeCameraIntent();
                    }
                    else
                    {
                        Toast.MakeText(this, "Cannot take photo without camera permissions", ToastLength.Long).Show();
                    }

                    break;
                case RequestVideoPermission:

                    if (grantResults[0] == Permission.Granted)
                    {
                        var readPermissions = new[] { Manifest.Permission.ReadExternalStorage, Manifest.Permission.WriteExternalStorage };

                        // Storage is requested only when both read and write are missing. With
                        // either one granted, the video intent starts directly.
                        if ((CheckSelfPermission(Manifest.Permission.ReadExternalStorage) != Permission.Granted) && (CheckSelfPermission(Manifest.Permission.WriteExternalStorage) != Permission.Granted))
                        {
                            // This chains into RequestFileVideoPermission, which starts the video
                            // intent once permission is granted.
                            RequestPermissions(readPermissions, RequestFileVideoPermission);
                        }
                        else this.DispatchTakeVideoIntent();
                    }
                    else
                    {
                        Toast.MakeText(this, "Cannot take video without camera and file permissions", ToastLength.Long).Show();
                    }

                    break;

                case RequestFilePermission:

                    if (grantResults[0] == Permission.Granted)
                    {
                        this.DispatchSelectImageIntent();
                    }
                    else
                    {
                        Toast.MakeText(this, "Cannot select image without file permissions", ToastLength.Long).Show();
                    }

                    break;

                case RequestFileVideoPermission:

                    // Only the first permission's answer decides whether the video intent starts.
                    if (grantResults[0] == Permission.Granted)
                    {
                        this.DispatchTakeVideoIntent();
                    }
                    else
                    {
                        Toast.MakeText(this, "Cannot take video without file permissions", ToastLength.Long).Show();
                    }

                    break;

                    case RequestContactsPermission:

                    if (grantResults[0] == Permission.Granted)
                    {
                        // The same hook that LoadContacts calls directly when the permission is
                        // already held.
                        this.LoadContactsPermissionGranted();
                    }
                    else
                    {
                        Toast.MakeText(this, "Cannot load contacts without permissions", ToastLength.Long).Show();
                    }

                    break;

                case RequestLocationPermission:

                    if (grantResults[0] == Permission.Granted)
                    {
                        // The same hook that GetLocation calls directly when the permissions are
                        // already held.
                        this.GetLocationPermissionGranted();
                    }
                    else
                    {
                        Toast.MakeText(this, "Cannot access your location without permissions", ToastLength.Long).Show();
                    }

                    break;

                // Unknown codes are dropped here and are not forwarded to the base class.
                default:
                    break;
            }
        }
    }
}
