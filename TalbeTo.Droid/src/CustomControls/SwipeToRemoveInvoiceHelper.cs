/*
 * Lets invoice rows be swiped left to delete them, but only when the invoice is a draft.
 * GetSwipeDirs turns swiping off for any other invoice, OnSwiped calls Delete on the bound
 * HkInvoice, and OnChildDraw paints a coloured strip with a delete icon behind draft rows as they
 * move.
 */
using System;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Support.V4.Content;
using MvvmCross.Droid.Support.V7.RecyclerView;
using TalbeTo.Core.ViewModels.Invoices;

namespace TalbeTo.Droid.CustomControls
{
    public class SwipeToRemoveInvoiceHelper : ItemTouchHelper.SimpleCallback
    {
        public SwipeToRemoveInvoiceHelper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public SwipeToRemoveInvoiceHelper(int dragDirs, int swipeDirs) : base(dragDirs, swipeDirs) { }

        /// <summary>
        /// No drag directions and left swipe only.
        /// </summary>
        public SwipeToRemoveInvoiceHelper() : base(0, ItemTouchHelper.Left) { }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            // Reordering is disabled.
            return false;
        }

        public override int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            var invoiceVM = ((MvxRecyclerViewHolder)viewHolder).DataContext as HkInvoice;
            // Returning 0 tells ItemTouchHelper that this row has no swipe directions, so
            // non-draft rows cannot start a swipe.
            if (invoiceVM.InvoiceBadgeString != "invoice_draft_badge")
                return 0;
            return base.GetSwipeDirs(recyclerView, viewHolder);
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            var vmHolder = (MvxRecyclerViewHolder)viewHolder;
            var invoiceVM = vmHolder.DataContext as HkInvoice;
            // Only draft invoices can be swiped (see GetSwipeDirs), so the swiped invoice is
            // deleted.
            invoiceVM.Delete();
        }

        /// <summary>
        /// Colour and icon are fixed here, unlike task rows, where they depend on status.
        /// </summary>
        public override void OnChildDraw(Canvas canvas, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            var vmHolder = (MvxRecyclerViewHolder)viewHolder;
            var invoiceVM = vmHolder.DataContext as HkInvoice;
            var color = Resource.Color.completetask;
            var deleteIcon = Resource.Drawable.deletetask;
            // This is the same draft test as in GetSwipeDirs, so only rows that can be swiped get
            // a background and the base translation.
            if(invoiceVM.InvoiceBadgeString == "invoice_draft_badge")
            {
            var itemView = viewHolder.ItemView;
            int itemHeight = itemView.Bottom - itemView.Top;
            var background = new Android.Graphics.Drawables.ColorDrawable(new Android.Graphics.Color(ContextCompat.GetColor(itemView.Context, color)));
            // For a left swipe dX is negative, so the strip covers the rightmost |dX| pixels of
            // the row.
            background.SetBounds(itemView.Right + (int)dX, itemView.Top, itemView.Right, itemView.Bottom);
            background.Draw(canvas);


            var icon = ContextCompat.GetDrawable(itemView.Context, deleteIcon);
            // A 100 px row with a 40 px icon gives a margin of 30, which centres the icon
            // vertically; it sits 40 px from the right edge.
            int iconMargin = (itemView.Height - icon.IntrinsicHeight) / 2;
            int iconLeft = itemView.Right - icon.IntrinsicWidth - 40;
            int iconTop = itemView.Top + iconMargin;
            int iconRight = itemView.Right - 40;
            int iconBottom = itemView.Top + iconMargin + icon.IntrinsicHeight;
            icon.SetBounds(iconLeft, iconTop, iconRight, iconBottom);

            icon.Draw(canvas);
            base.OnChildDraw(canvas, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
            }
        }
    }
}
