/*
 * When the snackbar is dismissed, for whatever reason, pushes the view model's pending change to
 * the server only if its UpdateToServer flag is set.
 */
using Android.Support.Design.Widget;
using TalbeTo.Core.ViewModels.Interfaces;

namespace TalbeTo.Droid.CustomControls
{
    public class MySnackbarCallback : Snackbar.Callback
    {
        private readonly IUndoActionModelInterface Viewmodel;

        public MySnackbarCallback(IUndoActionModelInterface vm)
        {
            Viewmodel = vm;
        }

        public override void OnDismissed(Snackbar transientBottomBar, int e)
        {
            // The dismiss reason in e is not checked, so a timeout and a swipe-away behave the
            // same.
            if (Viewmodel.UpdateToServer)
            {
                Viewmodel.UpdateServer();
            }
            base.OnDismissed(transientBottomBar, e);
        }
    }
}
