/*
 * An MvxRecyclerView that carries two extra commands, ItemClick1 and ItemClick2, for clicks on
 * separate parts of an item; an adapter reads and executes them. The setters store the value and
 * skip the assignment when the same reference is passed again.
 */
using System;
using System.Windows.Input;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace CyveVia.Droid.CustomControls
{
    public class CustomMvxRecyclerView : MvxRecyclerView
    {
        private ICommand _itemClick1;
        private ICommand _itemClick2;

        public CustomMvxRecyclerView(Context context, IAttributeSet attr) :
            base(context, attr)
        {
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java instance of this view.
        /// </summary>
        public CustomMvxRecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ICommand ItemClick1
        {
            get { return _itemClick1; }
            set
            {
                if (_itemClick1 == value)
                    return;

                _itemClick1 = value;
            }
        }

        public ICommand ItemClick2
        {
            get { return _itemClick2; }
            set
            {
                if (_itemClick2 == value)
                    return;

                _itemClick2 = value;
            }
        }
    }
}
