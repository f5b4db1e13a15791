/*
 * Base activities for MvvmCross screens that set the subclass's layout on create and resize the
 * window for the soft keyboard. They also dismiss the keyboard when the user taps outside a
 * focused text field. The generic subclass casts the view model to its concrete type.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Net;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.ViewModels;
using Android.App;

namespace solsanix.Droid.Views
{
    public abstract class BaseView : MvxAppCompatActivity
    {
        protected abstract int LayoutResource { get; }



        protected Android.Support.V7.Widget.Toolbar Toolbar { get; set; }



        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.SetContentView(this.LayoutResource);
            // AdjustResize shrinks the content area when the keyboard opens instead of letting the
            // keyboard cover the input.
            this.Window.SetSoftInputMode(SoftInput.AdjustResize);
        }

     



        public virtual void HideSoftKeyboard()
        {
            // Returns early when nothing has focus, because there is no window token to hide the
            // keyboard from.
            if (CurrentFocus == null)
            {
                return;
            }

            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, 0);
            CurrentFocus.ClearFocus();
        }


        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            if (ev.Action == MotionEventActions.Down)
            {
                View v = CurrentFocus;
                if (v != null &&
                    (v.GetType() == typeof(EditText) || v.GetType() == typeof(AppCompatEditText)))
                {
                    Rect outRect = new Rect();
                    v.GetGlobalVisibleRect(outRect);
                    // The touch point is tested against the field's on-screen rectangle. A tap
                    // inside keeps both the focus and the keyboard.
                    if (!outRect.Contains((int)ev.GetX(), (int)ev.GetY()))
                    {
                        v.ClearFocus();
                        InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                        imm.HideSoftInputFromWindow(v.WindowToken, HideSoftInputFlags.NotAlways);
                    }
                }
            }
            // The event is always passed on, so the tap still reaches the view underneath.
            return base.DispatchTouchEvent(ev);
        }
    }

    public abstract class BaseView<TViewModel> : BaseView
        where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }
}
