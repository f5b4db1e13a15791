// Stand-in for MvvmCross Android (not served here): the presentation attributes that tell the presenter how a view is
// shown (as an activity, as a fragment in a host activity's frame, as a tab of a host activity, as a dialog).
using System;

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public abstract class MvxBasePresentationAttribute : Attribute
    {
    }

    public class MvxActivityPresentationAttribute : MvxBasePresentationAttribute
    {
    }

    public class MvxFragmentPresentationAttribute : MvxBasePresentationAttribute
    {
        public MvxFragmentPresentationAttribute()
        {
        }

        public MvxFragmentPresentationAttribute(Type activityHostViewModelType, int fragmentContentId,
            int enterAnimation = 0, int exitAnimation = 0, int popEnterAnimation = 0, int popExitAnimation = 0)
        {
            ActivityHostViewModelType = activityHostViewModelType;
            FragmentContentId = fragmentContentId;
        }

        /// <summary>The view model of the activity that hosts the fragment; null means the activity on top.</summary>
        public Type ActivityHostViewModelType { get; set; }

        public int FragmentContentId { get; set; }

        public bool AddToBackStack { get; set; } = true;

        public bool IsCacheableFragment { get; set; }
    }

    public class MvxTabLayoutPresentationAttribute : MvxFragmentPresentationAttribute
    {
        public int TabLayoutResourceId { get; set; }

        public int ViewPagerResourceId { get; set; }
    }

    public class MvxDialogFragmentPresentationAttribute : MvxBasePresentationAttribute
    {
    }
}
