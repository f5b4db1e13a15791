/*
 * Handles swipes on a quote list. A left swipe removes the item's quote and offers an undo
 * snackbar, and during the swipe a coloured strip with a delete icon is drawn behind the item.
 * Each holder's data context must be an HkQuote, since both the swipe and draw handlers cast to
 * it. The parameterless constructor allows left swipes only, with no drag, and OnMove returns
 * false, so no item is reordered.
 */
using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Quotes;
using TalbeTo.Droid.CustomControls;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using static Android.Support.V4.Widget.DrawerLayout;

namespace TalbeTo.Droid.CustomControls
{
    public class SwipeToRemoveQuoteHelper : ItemTouchHelper.SimpleCallback
    {
        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
			// Used for sorting recycler view items.
			return false;
        }


        public SwipeToRemoveQuoteHelper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

		public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            var holder = (MvxRecyclerViewHolder)viewHolder;
			var vm = (HkQuote)holder.DataContext;
			var util = new SnackBarUtil<HkQuote>(vm);

			// The quote is removed first, then flagged for the server, and only then is the
			// snackbar offered.
			vm.RemoveItem();
			vm.UpdateToServer = true;
			util.ShowSnackBar();
		}

        public override void OnChildDraw(Canvas canvas, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
			var holder = (MvxRecyclerViewHolder)viewHolder;
			var vm = (HkQuote)holder.DataContext;

			var swipeBackground = Resource.Color.deletion;
			var deleteIcon = Resource.Drawable.delete_icon;

			var itemView = viewHolder.ItemView;
			var itemHeight = itemView.Bottom - itemView.Top;

			var background = new ColorDrawable(new Color(ContextCompat.GetColor(itemView.Context,swipeBackground)));

			// The strip runs from the right edge back by the swipe distance. A left swipe gives a
			// negative dX, so at a dX of -120 the strip covers the last 120 pixels.
			background.SetBounds(itemView.Right + (int)dX, itemView.Top, itemView.Right, itemView.Bottom);
			background.Draw(canvas);

            var icon = ContextCompat.GetDrawable(itemView.Context, deleteIcon);
			// Centres the icon vertically: for an item 100 tall and an icon 24 tall, iconTop is 38
			// and iconBottom is 62, both measured from the item's top.
			var iconTop = (itemView.Height - icon.IntrinsicHeight) / 2;
			var iconBottom = iconTop + icon.IntrinsicHeight;
			var iconMargin =40;
            // The icon's right edge sits 40 pixels in from the item's right edge.
            var iconLeft = itemView.Right - icon.IntrinsicWidth- iconMargin;
			var iconRight = itemView.Right - 0 - iconMargin;
			var iconTopBounds = itemView.Top + iconTop;

			icon.SetBounds(iconLeft, iconTopBounds, iconRight, itemView.Top + iconBottom);
			icon.Draw(canvas);
			// The base call applies the swipe movement to the item view itself.
			base.OnChildDraw(canvas, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
        }


        public SwipeToRemoveQuoteHelper(int dragDirs, int swipeDirs) : base(dragDirs, swipeDirs)
        {
        }

		public SwipeToRemoveQuoteHelper() : base(0,ItemTouchHelper.Left)
        {
        }
    }
}
