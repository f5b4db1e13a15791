/*
 * Shows LargeMediaViewModel through the shared large-media base view; SingleTop reuses an instance
 * already on top of the task instead of stacking another.
 */
using CyveVia.Core.ViewModels;
using CyveVia.Droid.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.App;
using Android.OS;
using Android.Content.PM;

namespace TalbeTo.Droid.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "Large Media", LaunchMode = LaunchMode.SingleTop)]
    public class LargeMediaView : BaseLargeMediaView<LargeMediaViewModel>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
    }
}
