/*
 * Linear layout whose VisibilityCustom property, when set to visible, finds three dot image views
 * among its children and starts a typing indicator over them. The standard Visibility property
 * just passes through to the base view and starts nothing.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using jalretor.Droid.Controls;

namespace solsanix.Droid.Controls
{
    public class MyLinearLayout : LinearLayout
    {
        protected MyLinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public MyLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override ViewStates Visibility
        {
            get { return base.Visibility; }
            set
            {
                base.Visibility = value;
            }
        }

        /// <summary>
        /// Every assignment that leaves the view visible creates and animates a new
        /// TypingIndicator, even if it was already visible; hiding it starts nothing.
        /// </summary>
        public ViewStates VisibilityCustom
        {
            get { return base.Visibility; }
            set
            {
            base.Visibility = value;
                if (Visibility == ViewStates.Visible)
                {
                    var dots = new List<ImageView>();
                    // The layout must contain these three ids as image views; the order here is
                    // the order in which they are passed to TypingIndicator.
                    dots.Add((ImageView)FindViewById(Resource.Id.typing_indicator_dot_1));
                    dots.Add((ImageView)FindViewById(Resource.Id.typing_indicator_dot_2));
                    dots.Add((ImageView)FindViewById(Resource.Id.typing_indicator_dot_3));
                    TypingIndicator typingIndicator = new TypingIndicator(dots, 600);
                    typingIndicator.animate();
                }
            }
        }

    }
    }
