/*
 * Shows a long snackbar for a view model that supports undo, with an UNDO action that restores the
 * removed item. The snackbar is attached to the main coordinator layout of whichever activity is
 * on top. A callback built from the same view model is added before the snackbar is shown.
 */
using Android.Support.Design.Widget;
using TalbeTo.Core.ViewModels.Interfaces;
using MvvmCross;
using MvvmCross.Platforms.Android;

namespace TalbeTo.Droid.CustomControls
{
    public class SnackBarUtil<T> where T : IUndoActionModelInterface
    {
        private T ViewModel;

        public SnackBarUtil(T vm)
        {
            ViewModel = vm; 
        }

        public void ShowSnackBar()
        {
            var CurrentTopActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
            var Activity = CurrentTopActivity.Activity;
            var coordinator = Activity.FindViewById<CoordinatorLayout>(Resource.Id.main_coordinator);
            var snackbar = Snackbar.Make(coordinator, ViewModel.SnackMessage, Snackbar.LengthLong);
            snackbar.SetAction("UNDO", v =>
            {
                UndoDelete();
            });
            snackbar.AddCallback(new MySnackbarCallback(ViewModel));
            snackbar.Show();
        }

        /// <summary>
        /// Sets UpdateToServer to false before undoing. The swipe handler sets it to true after
        /// removing the item.
        /// </summary>
        private void UndoDelete()
        {
            ViewModel.UpdateToServer = false;
            ViewModel.UndoRemoveItem();
        }
    }
}
