/*
 * Same behaviour as ClearableTextEditView, but the clear icon is the dark drawable instead of the
 * white close icon.
 */
using Android.Content;
using Android.Util;

namespace CyveVia.Droid.CustomControls
{
    public class DarkClearableTextEditView : ClearableTextEditView
    {
        public DarkClearableTextEditView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override int CloseIconResource => Resource.Drawable.clear_icon_dark;
    }
}
