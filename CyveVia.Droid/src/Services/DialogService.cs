/*
 * Shows dialogs and toasts on the activity that MvvmCross reports as the current top activity,
 * resolved fresh on every call. The expired and payment dialogs get a transparent window and a
 * width equal to the real screen width minus a fixed pixel margin; the tip dialog fills the
 * screen. The alert methods look the message up as a key in UiStrings and fall back to the text
 * itself. The two-button alert keeps its dialog in the shared dialog field so that its negative
 * button can cancel it.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Content;
using CyveVia.Droid.CustomControls;
using CyveVia.Core.Resources;
using LanlaRia.Core.Services.Interfaces;
using MvvmCross.Platforms.Android;
using MvvmCross;
using LanlaRia.Core.Enums;

namespace CyveVia.Droid.Services
{
    public class DialogService : IDialogService
    {
        /// <summary>
        /// Refers to the dialog most recently created by AlertWithCallBackAndTwoButtons; the
        /// negative button cancels whatever dialog this field holds when it is clicked.
        /// </summary>
        AlertDialog dialog;
        public DialogService()
        {
        }

        public void ShowExpiredDialog(string description, string price, string expiredDescription, string actionText, string cancelText, System.Action actionCallback)
        {
            var topActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();

            Activity activity = topActivity.Activity;

            var expiredDialog = new ShowExpiredDialog(activity, description, price, expiredDescription, actionText, cancelText, actionCallback);
            expiredDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
            expiredDialog.Show();

            IWindowManager wm = activity.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
            var metrics = new DisplayMetrics();
            // GetRealMetrics reports the full display size, including the areas used by system
            // bars.
            wm.DefaultDisplay.GetRealMetrics(metrics);

            int PaddingDP = 200;

            // The margin is taken from the pixel width directly: a 1080-pixel screen gives an
            // 880-pixel dialog, and a 480-pixel screen gives 380.
            if (metrics.WidthPixels < 500)
                PaddingDP = 100;

            expiredDialog.Window.SetLayout(metrics.WidthPixels - PaddingDP, Android.Views.ViewGroup.LayoutParams.WrapContent);
        }
        public void ShowPaymentDialog(string description, string price, string cardHolderName, string maskedCardnumber, string actionText, string cancelText, string continueText, System.Action actionCallback, Func<Task> continueCallback)
        {
            var topActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();

            Activity activity = topActivity.Activity;

            var paymentDialog = new ShowPaymentDialog(activity, description, price, cardHolderName, maskedCardnumber, actionText, cancelText, continueText, actionCallback, continueCallback);
            paymentDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
            paymentDialog.Show();

            IWindowManager wm = activity.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
            var metrics = new DisplayMetrics();
            wm.DefaultDisplay.GetRealMetrics(metrics);

            int PaddingDP = 200;

            if (metrics.WidthPixels < 500)
                PaddingDP = 100;

            // Same sizing rule as the expired dialog.
            paymentDialog.Window.SetLayout(metrics.WidthPixels - PaddingDP, Android.Views.ViewGroup.LayoutParams.WrapContent);
        }

        public void ShowTip(string title, string name, string description, string closeText, TipImageEnum tipImageEnum)
        {
            var topActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();

            Activity activity = topActivity.Activity;

            var tipDialog = new CustomTipDialog(activity, title, name, description, closeText, tipImageEnum);
            tipDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

            // Here the window is sized before Show, to match the parent in both directions.
            tipDialog.Window.SetLayout(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.MatchParent);
            tipDialog.Show();
        }

        public void Alert(string title, string message, string okButtonText)
        {
            var topActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();

            var activity = topActivity.Activity;
            // Without a top activity, this method shows nothing.
            if (activity != null)
            {
                var builder = new AlertDialog.Builder(activity);
                builder.SetTitle(title);
                builder.SetMessage(GetUserFriendlyMessage(message));
                // The empty handler means the button only dismisses the dialog.
                builder.SetPositiveButton(okButtonText, (sender, e) =>
                {
                });
                builder.Create().Show();
            }
        }

        private string GetUserFriendlyMessage(string message)
        {
            // Looks the message up as a resource key; a missing key returns null, so the message
            // itself is shown unchanged.
            var userFriendlyMessage = UiStrings.ResourceManager.GetString(message);

            return userFriendlyMessage != null ? userFriendlyMessage : message;
        }

        public void AlertWithCallback(string title, string message, string okButtonText, Action callback = null)
        {
            var topActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();

            var activity = topActivity.Activity;

            var builder = new AlertDialog.Builder(activity);

            builder.SetTitle(title);
            builder.SetMessage(GetUserFriendlyMessage(message));
            // Not cancelable, so back or an outside touch cannot close it, and the callback runs
            // only through the button.
            builder.SetCancelable(false);
            builder.SetPositiveButton(okButtonText, (sender, e) =>
            {
                callback?.Invoke();
            });
            builder.Create().Show();
        }

        public void AlertWithCallBackAndTwoButtons(string title, string message, string firstButtonText, string secondButtonText, Action firstButtonCallBack = null, Action secondButtonCallBack = null)
        {
            var topActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();

            var activity = topActivity.Activity;
            var builder = new AlertDialog.Builder(activity);

            builder.SetTitle(title);
            builder.SetMessage(GetUserFriendlyMessage(message));
            // Cancelable, so closing it with back or an outside touch runs neither callback.
            builder.SetCancelable(true);

            // The second button text goes on the positive button and the first on the negative
            // one.
            builder.SetPositiveButton(secondButtonText, (sender, e) =>
            {
                secondButtonCallBack?.Invoke();
            });

            builder.SetNegativeButton(firstButtonText, (sender, e) =>
            {
                firstButtonCallBack?.Invoke();
                dialog.Cancel();
            });

            dialog = builder.Create();
            dialog.Show();
        }

        public void ShowToast(string title, string message, float bottomMargin = 0, int timeSpan = 3, float toastHeight = 0)
        {
            var topActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();

            Activity activity = topActivity.Activity;
            // The message is translated the same way as in the alerts and shown as a long toast.
            Toast.MakeText(activity, GetUserFriendlyMessage(message), ToastLength.Long).Show();
        }
    }
}
