/*
 * Activity titled Group Channels that hands its layout to BaseView through LayoutResource;
 * OnCreate adds nothing to the base setup.
 */
using Android.App;
using Android.OS;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace solsanix.Droid.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "Group Channels")]
    public class FirstView : BaseView
    {
        protected override int LayoutResource => Resource.Layout.FirstView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }
    }
    }
