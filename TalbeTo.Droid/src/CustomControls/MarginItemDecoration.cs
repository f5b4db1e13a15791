/*
 * Spaces recycler items sideways. Every item except the one at adapter position 0 gets a left
 * offset of the configured size, and no other offset is set.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using RecyclerView = Android.Support.V7.Widget.RecyclerView;
using View = Android.Views.View;

namespace TalbeTo.Droid.CustomControls
{
    public class MarginItemDecoration : RecyclerView.ItemDecoration
    {
        readonly int _spaceHeight;

        /// <param name="spaceHeight">spaceHeight that we want between 2 items</param>
        public MarginItemDecoration(int spaceHeight)
        {
            _spaceHeight = spaceHeight;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            int itemCount = parent.GetAdapter().ItemCount - 1;


            // With a spacing of 16, the first item sits flush and each later item is pushed 16
            // pixels right of the one before it.
            outRect.Left = parent.GetChildAdapterPosition(view) == 0 ? 0 : _spaceHeight;
            outRect.Right = 0;
            outRect.Top = 0;
            outRect.Bottom = 0;
        }
    }
}
