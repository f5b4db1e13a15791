/*
 * An autocomplete search field that shows a search icon on the left while empty and swaps it for a
 * dark clear icon on the right once text is present. Every text change that leaves more than two
 * characters executes SearchCommand with the text. SetSearchOptions fills the dropdown, which
 * Threshold 1 opens after one character. A touch-down on the clear icon empties the field, and the
 * resulting text change restores the search icon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Views;
using CyveVia.Droid.Utils;
using MvvmCross.Commands;

namespace CyveVia.Droid.CustomControls
{
    public class SearchWithDropdownView : AutoCompleteTextView
    {
        private Context _context;
        private bool _showClearButton;

        /// <summary>
        /// Must be set before the text passes two characters, since it is executed without a null
        /// check.
        /// </summary>
        public IMvxCommand<string> SearchCommand { get; set; }

        public SearchWithDropdownView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _context = context;
            Threshold = 1; //Number of chars needed to start searching
            InputType = Android.Text.InputTypes.TextVariationPhonetic;
        }

        public void SetSearchOptions(IList options)
        {
            // Each call builds a new adapter that replaces the previous one.
            var arrayAdapter = new ArrayAdapter(_context, Android.Resource.Layout.SimpleDropDownItem1Line, options);
            Adapter = arrayAdapter;

            arrayAdapter.NotifyDataSetChanged();
        }

        protected override void OnAttachedToWindow()
        {
            // Removing before adding keeps a single subscription each when the view is attached
            // again.
            Touch -= ClearableTextEditView_Touch;
            TextChanged -= ClearableTextEditView_TextChanged;
            Touch += ClearableTextEditView_Touch;
            TextChanged += ClearableTextEditView_TextChanged;
            base.OnAttachedToWindow();

            // Both values are dp converted to pixels: a 14 dp gap beside the icon and 12 dp of
            // left padding.
            int paddingSearchIconInPixels = AndroidViewUtils.ConvertDpToPixels(Resources.DisplayMetrics, 14);
            int paddingSearchTextInDp = AndroidViewUtils.ConvertDpToPixels(Resources.DisplayMetrics, 12);
            CompoundDrawablePadding = paddingSearchIconInPixels;
            SetPadding(paddingSearchTextInDp, PaddingTop, PaddingRight, PaddingBottom);

            SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.search_icon, 0, 0, 0);
        }

        private void ClearableTextEditView_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            var paddingSearchTextInDp = AndroidViewUtils.ConvertDpToPixels(Resources.DisplayMetrics, 12);
            // The flag makes the icon swap happen only on the first character; later characters
            // skip it, and the left padding stays as set on attach.
            if (Text.Length > 0 && !_showClearButton)
            {
                _showClearButton = true;
                SetPadding(PaddingLeft, PaddingTop, paddingSearchTextInDp, PaddingBottom);
                SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.clear_icon_dark, 0);
            }
            else if (Text.Length == 0)
            {
                _showClearButton = false;
                SetPadding(paddingSearchTextInDp, PaddingTop, 0, PaddingBottom);
                SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.search_icon, 0, 0, 0);
            }

            // Runs on every change, including deletions: "ab" does nothing, while "abc", or
            // removing a letter from "abcd", executes the search.
            if (Text.Length > 2)
            {
                SearchCommand.Execute(Text);
            }
        }

        private void ClearableTextEditView_Touch(object sender, TouchEventArgs eventArgs)
        {
            bool isEventUpAction = eventArgs.Event.Action != MotionEventActions.Down;

            bool hasNoText = Text.Length == 0;

            if (hasNoText || isEventUpAction)
            {
                OnTouchEvent(eventArgs.Event);
                return;
            }

            var locationX = (int)eventArgs.Event.GetX();
            var locationY = (int)eventArgs.Event.GetY();

            // Unlike ClearableTextEditView, the band is density-scaled: at 2 pixels per dp the
            // offset is 40, so with Height 120 a clear needs 20 < y < 100.
            int offsetY = AndroidViewUtils.ConvertDpToPixels(Resources.DisplayMetrics, 20);

            int paddingY = Height / 2 + offsetY;
            int paddingYNegative = Height / 2 - offsetY;

            bool isAClearTap = locationX >= Width - CompoundPaddingRight;
            bool isYWithinBounds = locationY < paddingY && locationY > paddingYNegative;

            if (isAClearTap && isYWithinBounds)
            {
                Text = string.Empty;
            }

            OnTouchEvent(eventArgs.Event);
        }
    }
}
