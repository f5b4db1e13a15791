/*
 * A CoordinatorLayout behaviour for a floating action button. It hides the button when vertical
 * nested scrolling starts, hides or shows it by scroll direction while scrolling, and shows it
 * again when scrolling stops.
 */
using Android.Content;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Views;
using Android.Support.V4.View;
using Android.Runtime;

namespace CyveVia.Droid.CustomControls
{
    public class ScrollAwareFabBehavior : CoordinatorLayout.Behavior
    {
        public ScrollAwareFabBehavior(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override bool OnStartNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View directTargetChild, View target, int nestedScrollAxes)
        {
            // The child this behaviour is attached to must be a FloatingActionButton for this cast
            // to work.
            var fab = child.JavaCast<FloatingActionButton>();
            // Hides only for vertical scrolls, which get the stop callback that shows it again.
            if (nestedScrollAxes == ViewCompat.ScrollAxisVertical)
            {
                fab.Hide();
            }
            // Returning true for vertical scrolls subscribes this behaviour to the later
            // nested-scroll callbacks; other axes fall back to the base answer.
            return nestedScrollAxes == ViewCompat.ScrollAxisVertical || base.OnStartNestedScroll(coordinatorLayout, child, directTargetChild, target, nestedScrollAxes);
        }

        public override void OnNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target, int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed)
        {
            base.OnNestedScroll(coordinatorLayout, child, target, dxConsumed, dyConsumed, dxUnconsumed, dyUnconsumed);
            var fab = child.JavaCast<FloatingActionButton>();

            // Only the consumed vertical distance counts, and the visibility checks avoid
            // repeating a hide or show that already applies.
            if (dyConsumed > 0 && fab.Visibility == ViewStates.Visible)
            {
                // User scrolled down and FAB is currently visible -> hide the FAB
                fab.Hide();
            }
            else if (dyConsumed < 0 && fab.Visibility != ViewStates.Visible)
            {
                // User scrolled up and FAB is currently not visible -> show the FAB
                fab.Show();
            }
        }

        public override void OnStopNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target, int type)
        {
            // Shown after every nested scroll this behaviour accepted, whatever the direction.
            var fab = child.JavaCast<FloatingActionButton>();
            fab.Show();
            base.OnStopNestedScroll(coordinatorLayout, child, target, type);
        }
    }
}
