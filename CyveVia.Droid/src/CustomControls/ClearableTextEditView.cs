/*
 * A text input that shows a close icon at its right edge while it is both focused and enabled, and
 * clears its text when a touch-down lands on that icon. Callers assign the public fields after
 * inflation. _focusLayout takes focus on Done and on Back. When _focusLayout is set together with
 * _scrollView or _nestedScrollView, gaining focus or clearing the text schedules a short downward
 * scroll. Touch and focus handlers are wired in OnAttachedToWindow.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using CyveVia.Droid.Utils;
using Java.Lang;
using LinearLayout = Android.Widget.LinearLayout;
using ScrollView = Android.Widget.ScrollView;

namespace CyveVia.Droid.CustomControls
{
    public class ClearableTextEditView : TextInputEditText
    {
        /// <summary>
        /// Request flag set by focus changes and by the Enabled setter; the icon appears only when
        /// this flag and Enabled are both true.
        /// </summary>
        private bool _showClearButton;
        public LinearLayout _focusLayout;
        public ScrollView _scrollView;
        public NestedScrollView _nestedScrollView;
        public TextInputLayout _textInputLayout;
        public ClearableTextEditView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected virtual int CloseIconResource => Resource.Drawable.close_icon_white;

        /// <summary>
        /// Declared with new, so the icon is refreshed only when Enabled is set through a reference
        /// typed as this class or a subclass; setting it through a base-type reference skips
        /// HideOrShowClearButton.
        /// </summary>
        public new bool Enabled
        {
            get => base.Enabled;
            set
            {
                base.Enabled = value;
                _showClearButton = value;
                HideOrShowClearButton();
            }
        }

        /// <summary>
        /// Handlers are removed before being added on every attach, so a re-attached view holds
        /// them only once.
        /// </summary>
        protected override void OnAttachedToWindow()
        {
            Touch -= ClearableTextEditView_Touch;
            FocusChange -= ClearableTextEditView_FocusChange;
            Touch += ClearableTextEditView_Touch;
            FocusChange += ClearableTextEditView_FocusChange;
            base.OnAttachedToWindow();
        }

        private void ClearableTextEditView_FocusChange(object sender, FocusChangeEventArgs e)
        {
            _showClearButton = e.HasFocus;
            HideOrShowClearButton();
            // Gaining focus also opens the soft keyboard, while losing focus only removes the
            // icon.
            if (e.HasFocus)
            {
                ScrollToErrorIfNeeded();
                var inputMethodManager = (InputMethodManager)Context.GetSystemService(Context.InputMethodService);
                inputMethodManager.ShowSoftInput(this, ShowFlags.Implicit);
            }
        }
        private void ScrollToErrorIfNeeded()
        {
            if (_focusLayout != null)
            {
                if (_scrollView != null || _nestedScrollView != null)
                {
                    Handler handler = new Handler();
                    Action action;
                    action = () =>
                    {
                        if (_scrollView != null)
                        {
                            // A zero-velocity fling is issued before a fixed 85-pixel downward
                            // smooth scroll; when both scroll views are set, both of them scroll.
                            _scrollView.Fling(0);
                            _scrollView.SmoothScrollBy(0, 85);
                        }
                        if (_nestedScrollView != null)
                        {
                            _nestedScrollView.Fling(0);
                            _nestedScrollView.SmoothScrollBy(0, 85);
                        }
                    };
                    handler.PostDelayed(action, 400); // this is delayed because after pressing the next edit text, the state of the page would be null, causing errors
                }
            }
        }
        private void HideOrShowClearButton()
        {

            if (_showClearButton && Enabled)
            {
                // Right padding is 12 dp converted to pixels, while the drawable gap of 60 is in
                // raw pixels and does not scale with density.
                int paddingPixel = AndroidViewUtils.ConvertDpToPixels(Resources.DisplayMetrics, 12);
                CompoundDrawablePadding = 60;
                SetPadding(PaddingLeft, PaddingTop, paddingPixel, PaddingBottom);
                SetCompoundDrawablesWithIntrinsicBounds(0, 0, CloseIconResource, 0);
            }
            else
            {
                CompoundDrawablePadding = 0;
                SetPadding(PaddingLeft, PaddingTop, 0, PaddingBottom);
                SetCompoundDrawablesWithIntrinsicBounds(0, 0, 0, 0);
            }
        }

        public override void OnEditorAction(ImeAction actionCode)
        {
            // The braceless inner if belongs to the Done check, so focus moves only on Done when a
            // _focusLayout exists, while base.OnEditorAction runs for every action.
            if (actionCode == ImeAction.Done)
                if (_focusLayout != null)
                {
                    _focusLayout.RequestFocus();
                    var inputMethodManager = (InputMethodManager)Context.GetSystemService(Context.InputMethodService);
                    inputMethodManager.HideSoftInputFromWindow(WindowToken, HideSoftInputFlags.NotAlways);
                }

            base.OnEditorAction(actionCode);
        }

        public override bool OnKeyPreIme(Keycode keyCode, KeyEvent e)
        {
            // Reacts only to the key-up of Back and still returns the base result, so the usual
            // Back handling goes on.
            if (keyCode == Keycode.Back && e.Action == KeyEventActions.Up)
            {
                if (_focusLayout != null)
                {
                    _focusLayout.RequestFocus();
                }
            }
            return base.OnKeyPreIme(keyCode, e);
        }
        private void ClearableTextEditView_Touch(object sender, TouchEventArgs eventArgs)
        {
            // True for every action other than Down, including moves and cancels, so only a
            // touch-down can clear the text.
            bool isEventUpAction = eventArgs.Event.Action != MotionEventActions.Down;
            bool hasNoText = Text.Length == 0;

            if (hasNoText || isEventUpAction)
            {
                // Every path passes the event on to OnTouchEvent so that cursor placement and
                // focus still happen.
                OnTouchEvent(eventArgs.Event);
                return;
            }

            var locationX = (int)eventArgs.Event.GetX();
            var locationY = (int)eventArgs.Event.GetY();

            // The vertical band is 50 raw pixels either side of the centre: with Height 200, a
            // clear needs 50 < y < 150.
            int paddingY = Height / 2 + 50;
            int paddingYNegative = Height / 2 - 50;

            // CompoundPaddingRight covers the right padding, the icon width and the drawable gap.
            // With Width 600 and 100 pixels of it, x must be at least 500.
            bool isAClearTap = locationX >= Width - CompoundPaddingRight;
            bool isYWithinBounds = locationY < paddingY && locationY > paddingYNegative;

            if (isAClearTap && isYWithinBounds)
            {
                Text = string.Empty;
                ScrollToErrorIfNeeded();
            }

            OnTouchEvent(eventArgs.Event);
        }
    }
}
