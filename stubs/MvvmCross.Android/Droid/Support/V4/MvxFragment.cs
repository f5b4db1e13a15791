// Stand-in for MvvmCross's support-v4 parts (not served here): the fragment base of the views (its lifecycle tells the
// view model that the view was created, appears, disappears and is destroyed), the pager adapter of fragment pages and
// the swipe-refresh layout.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Droid.Support.V4
{
    public class MvxFragment : Fragment, IMvxView, IMvxBindingContextOwner
    {
        public MvxFragment()
        {
            BindingContext = new MvxAndroidBindingContext(null);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get { return BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }

        public IMvxViewModel ViewModel
        {
            get { return DataContext as IMvxViewModel; }
            set { DataContext = value; }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ViewModel?.ViewCreated();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (BindingContext is MvxAndroidBindingContext androidBindingContext)
            {
                androidBindingContext.Context = Activity;
            }
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppearing();
            ViewModel?.ViewAppeared();
        }

        public override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            ViewModel?.ViewDisappeared();
            base.OnPause();
        }

        public override void OnDestroy()
        {
            ViewModel?.ViewDestroy();
            BindingContext.ClearAllBindings();
            base.OnDestroy();
        }
    }

    /// <summary>A page of a pager: the fragment type to show and the view model it shows.</summary>
    public class MvxViewPagerFragmentInfo
    {
        public MvxViewPagerFragmentInfo(string title, string tag, Type fragmentType, IMvxViewModel viewModel, object parameterValuesObject)
        {
            Title = title;
            Tag = tag;
            FragmentType = fragmentType;
            ViewModel = viewModel;
        }

        public string Title { get; }
        public string Tag { get; }
        public Type FragmentType { get; }
        public IMvxViewModel ViewModel { get; }
    }

    /// <summary>A page is a new fragment of the page's type showing the page's view model.</summary>
    public class MvxCachingFragmentStatePagerAdapter : FragmentPagerAdapter
    {
        private readonly List<MvxViewPagerFragmentInfo> _fragments;

        public MvxCachingFragmentStatePagerAdapter(Context context, FragmentManager fragmentManager, List<MvxViewPagerFragmentInfo> fragments)
            : base(fragmentManager)
        {
            _fragments = fragments;
        }

        public override int Count => _fragments.Count;

        public override Fragment GetItem(int position)
        {
            var fragment = (Fragment)Activator.CreateInstance(_fragments[position].FragmentType);
            ((IMvxView)fragment).ViewModel = _fragments[position].ViewModel;
            return fragment;
        }
    }

    public class MvxSwipeRefreshLayout : Android.Support.V4.Widget.SwipeRefreshLayout
    {
        public MvxSwipeRefreshLayout(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
