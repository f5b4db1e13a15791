using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using CyveVia.Core.Constants;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CyveVia.Droid.CustomControls
{
    /// <summary>
    /// A list whose rows slide aside to show their buttons; taps run ItemClick1 and ItemClick2.
    /// </summary>
    public class ButtonSwipeRecyclerView : CustomMvxRecyclerView
    {
        public ButtonSwipeRecyclerView(Context context, IAttributeSet attr) : base(context, attr)
        {
        }

        public ButtonSwipeRecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    /// <summary>
    /// Rows made from the item layouts (one per row type). The first two id groups are the row's
    /// clickable pieces (ItemClick1, ItemClick2); the other groups and swipeViewId name the views
    /// that slide, which only matter when the row is drawn.
    /// </summary>
    public class ButtonSwipeRecyclerViewAdapter : CustomRecyclerViewAdapter
    {
        private readonly int[] _itemLayoutIds;

        public ButtonSwipeRecyclerViewAdapter(IMvxBindingContext context, int[] itemLayoutIds, int[] pieceIds1, int[] pieceIds2,
            int[] pieceIds3, ButtonSwipeRecyclerView recyclerView, Dictionary<ViewConstants.Fonts, int[]> fontDictionary, int swipeViewId)
            : base((IMvxAndroidBindingContext)context, pieceIds1, pieceIds2, recyclerView, fontDictionary)
        {
            _itemLayoutIds = itemLayoutIds;
        }

        public ButtonSwipeRecyclerViewAdapter(IMvxBindingContext context, int itemLayoutId, int[] pieceIds1, int[] pieceIds2,
            int[] pieceIds3, int[] pieceIds4, ButtonSwipeRecyclerView recyclerView, Dictionary<ViewConstants.Fonts, int[]> fontDictionary, int swipeViewId)
            : this(context, new[] { itemLayoutId }, pieceIds1, pieceIds2, pieceIds3, recyclerView, fontDictionary, swipeViewId)
        {
        }

        protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            inflatedView = bindingContext.BindingInflate(_itemLayoutIds[Math.Min(viewType, _itemLayoutIds.Length - 1)], parent);
            SetupRecyclerView(inflatedView);
            return inflatedView;
        }
    }
}
