/*
 * A decimal input limited to two decimal places by a filter installed on attach. When Done is
 * pressed on empty text it fills in "0.00", and any editor action moves the cursor to the end and
 * clears focus.
 */
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views.InputMethods;

namespace CyveVia.Droid.CustomControls
{
    public class DecimalTextEditView : Android.Support.Design.Widget.TextInputEditText
    {
        private Context _context;

        public DecimalTextEditView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _context = context;
        }

        public override void OnEditorAction(ImeAction actionCode)
        {
            if (actionCode == ImeAction.Done && string.IsNullOrEmpty(Text))
                Text = "0.00";

            SetSelection(Text.Length);
            base.OnEditorAction(actionCode);
            ClearFocus();
        }

        protected override void OnAttachedToWindow()
        {

            // Replaces any filters set from the layout.
            SetFilters(new IInputFilter[] { new DecimalDigitsInputFilter(2) });
            base.OnAttachedToWindow();
        }
    }
}
