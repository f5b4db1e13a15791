/*
 * A plain TextInputEditText with no clear icon or extra handling; its attach override only
 * delegates to the base, so it behaves like the base control.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using CyveVia.Droid.Utils;
using Math = System.Math;

namespace CyveVia.Droid.CustomControls
{
    public class DarkTextEditViewWithoutClearable : TextInputEditText
    {
        public DarkTextEditViewWithoutClearable(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
        }
    }
}
