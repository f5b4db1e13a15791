/*
 * Shows alert dialogs on whichever activity is currently on top, resolving it from the IoC
 * container on every call so the dialog attaches to the screen the user sees.
 */
using Android.App;
using Android.Content;
using jalretor.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Platforms.Android;

namespace jalretor.Droid.Services
{
    public class DialogService : IDialogService
    {

        public void Alert(string title, string message, string okButtonText)
        {
            var _currentActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
            var activity = _currentActivity.Activity;

            var builder = new AlertDialog.Builder(activity);
            builder.SetTitle(title);
            builder.SetMessage(message);
            // The handler does nothing; pressing the button just closes the dialog.
            builder.SetPositiveButton(okButtonText, delegate { return; });

            builder.Create().Show();
        }

        public void AlertWithCallback(string title, string message, string okButtonText, System.Action callback = null)
        {
            var _currentActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();

            var activity = _currentActivity.Activity;

            var builder = new AlertDialog.Builder(activity);
            builder.SetTitle(title);
            builder.SetMessage(message);
            // With cancelling disabled, pressing the button is the only way to close the dialog,
            // so the callback runs whenever it is closed.
            builder.SetCancelable(false);
            builder.SetPositiveButton(okButtonText, delegate 
            {
                // Callback may be null, in which case the button only closes the dialog.
                callback?.Invoke();
                return;
            });

            builder.Create().Show();
        }
    }
    }
