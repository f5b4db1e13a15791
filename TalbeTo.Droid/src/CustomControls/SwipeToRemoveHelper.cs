/*
 * Lets task rows in an MvvmCross RecyclerView be swiped left to remove them. OnSwiped removes the
 * bound HkTask and, for editable tasks, marks it for a server update and shows a snackbar.
 * OnChildDraw paints a coloured strip with a delete icon behind the row as it moves, choosing
 * colour and icon from the task's status.
 */
using System;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using MvvmCross.Droid.Support.V7.RecyclerView;
using TalbeTo.Core.ViewModels.Tasks;
using CyveVia.Core.ViewModels;
using MvvmCross.Converters;
using TalbeTo.Core.ViewModels.Invoices;
using Android.Views;
using Android.Support.V4.Content;
using TalbeTo.Core.Constants;
using TalbeTo.Core;

namespace TalbeTo.Droid.CustomControls
{
    public class SwipeToRemoveHelper : ItemTouchHelper.SimpleCallback
    {
        public SwipeToRemoveHelper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public SwipeToRemoveHelper(int dragDirs, int swipeDirs) : base(dragDirs, swipeDirs) { }

        /// <summary>
        /// No drag directions and left swipe only.
        /// </summary>
        public SwipeToRemoveHelper() : base(0, ItemTouchHelper.Left) { }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            // Reordering is disabled, so no move is ever accepted.
            return false;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            var vmHolder = (MvxRecyclerViewHolder)viewHolder;
            var taskvm = vmHolder.DataContext as HkTask;
            var snackBarUtil = new SnackBarUtil<HkTask>(taskvm);

            // The item is removed whatever its ReadOnly value; only the server flag and the
            // snackbar depend on it.
            taskvm.RemoveItem();
            if (!taskvm.ReadOnly)
            {
                // UpdateToServer is the flag MySnackbarCallback checks on dismissal before calling
                // UpdateServer.
                taskvm.UpdateToServer = true;
                snackBarUtil.ShowSnackBar();
            }
        }

        public override void OnChildDraw(Canvas canvas, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            var vmHolder = (MvxRecyclerViewHolder)viewHolder;
            var taskVM = vmHolder.DataContext as HkTask;
            // A task whose status equals TaskOpen gets the open colour and icon; any other status
            // gets the completed ones.
            var color = ViewConstants.TaskOpen.Equals(taskVM.Task.Status) ? Resource.Color.opentask : Resource.Color.completetask;
            var deleteIcon = ViewConstants.TaskOpen.Equals(taskVM.Task.Status) ? Resource.Drawable.deletetaskopen : Resource.Drawable.deletetask;
            // For read-only tasks nothing is drawn and the base call is skipped, so the row is not
            // translated with the swipe.
            if (!taskVM.ReadOnly)
            {
                var itemView = viewHolder.ItemView;
                int itemHeight = itemView.Bottom - itemView.Top;
                var background = new Android.Graphics.Drawables.ColorDrawable(new Android.Graphics.Color(ContextCompat.GetColor(itemView.Context, color)));
                // dX is negative on a left swipe, so the strip spans from Right+dX to Right; for
                // example, dX = -200 fills the rightmost 200 px.
                background.SetBounds(itemView.Right + (int)dX, itemView.Top, itemView.Right, itemView.Bottom);
                background.Draw(canvas);
                // The icon is loaded as its own drawable so its intrinsic size can be read and
                // drawn over the strip.


                var icon = ContextCompat.GetDrawable(itemView.Context, deleteIcon);
                // This centres the icon vertically; a 120 px row with a 48 px icon gives a margin
                // of 36.
                int iconMargin = (itemView.Height - icon.IntrinsicHeight) / 2;
                // The icon sits 40 px in from the row's right edge, at its intrinsic width.
                int iconLeft = itemView.Right - icon.IntrinsicWidth - 40;
                int iconTop = itemView.Top + iconMargin;
                int iconRight = itemView.Right - 40;
                int iconBottom = itemView.Top + iconMargin + icon.IntrinsicHeight;
                icon.SetBounds(iconLeft, iconTop, iconRight, iconBottom);

                icon.Draw(canvas);
                // The base call comes after the strip and icon are drawn, and it shifts the row
                // view by dX.
                base.OnChildDraw(canvas, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
            }
        }
    }
}
