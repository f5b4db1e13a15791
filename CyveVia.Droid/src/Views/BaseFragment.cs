/*
 * Base fragments inflate their layout through MvvmCross binding and keep the inflated root in
 * View, which hides the platform View property. RetainInstance is set both at construction and in
 * OnCreate so the instance is kept across configuration changes. The generic subclass only
 * re-types ViewModel.
 */
using Android.OS;
using Android.Views;
using CyveVia.Core.Constants;
using CyveVia.Droid.Utils;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Binding.BindingContext;


namespace CyveVia.Droid.Views
{
    public abstract class BaseFragment : MvxFragment
    {
        protected new View View;
        protected abstract int FragmentId { get; }

        public MvxAppCompatActivity ParentActivity
        {
            get { return (MvxAppCompatActivity)Activity; }
        }

        protected BaseFragment()
        {
            RetainInstance = true;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            RetainInstance = true;
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The layout is inflated with no parent; whatever the base OnCreateView returned is
            // discarded.
            View = this.BindingInflate(FragmentId, null);
            return View;
        }

        protected void SetMessageFonts(ViewConstants.Fonts fontType, params int[] messages)
        {
            // Must run after OnCreateView, since View is set there. Unlike the activity version,
            // nothing is skipped: a missing font assigns null, and a missing view id throws.
            AndroidResources.GetCustomFonts(ParentActivity.Assets).TryGetValue(fontType, out Android.Graphics.Typeface font);
            foreach (var messageId in messages)
            {
                View.FindViewById<Android.Widget.TextView>(messageId).Typeface = font;
            }
        }
    }

    public abstract class BaseFragment<TViewModel> : BaseFragment where TViewModel : class, MvvmCross.ViewModels.IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }
}
