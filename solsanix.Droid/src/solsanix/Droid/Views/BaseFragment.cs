/*
 * Base fragments for MvvmCross screens that inflate a layout with bindings and keep the resulting
 * view for later lookups. OnCreateView inflates the subclass's FragmentId and stores it in View,
 * which SetMessageFonts then searches, so fonts can only be set after the view is created. The
 * generic subclass exposes the view model cast to its concrete type.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using jalretor.Droid.Utils;
using jalretor.Core.Constants;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using Fragment = Android.Support.V4.App.Fragment;

namespace solsanix.Droid.Views
{

    public abstract class BaseFragment : MvxFragment
    {
        protected View View;

        protected BaseFragment()
        {
            // The fragment is retained so the instance survives activity recreation. OnCreate sets
            // the same flag again.
            RetainInstance = true;
        }

        protected abstract int FragmentId { get; }

        public MvxAppCompatActivity ParentActivity
        {
            // Throws InvalidCastException if the host activity is not an MvxAppCompatActivity.
            get { return (MvxAppCompatActivity)Activity; }
        }

        
        public override void OnCreate(Bundle savedInstanceState) {
      base.RetainInstance = true;
      base.OnCreate(savedInstanceState);
    }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
      base.OnCreateView(inflater, container, savedInstanceState);
      // The layout is inflated with no parent, so layout params from a container are not applied
      // to its root.
      this.View = this.BindingInflate(this.FragmentId, (ViewGroup) null);
      return this.View;
    }


        protected void SetMessageFonts(ChatConstants.Fonts fontType, params int [] messages)
        {
            Dictionary<ChatConstants.Fonts, Android.Graphics.Typeface> fonts = AndroidResources.GetCustomFonts(ParentActivity.Assets);
            // When the font is missing from the dictionary, type stays null and each listed
            // TextView gets a null typeface.
            fonts.TryGetValue(fontType, out var type);
            foreach (var mesg in messages)
            {
                View.FindViewById<TextView>(mesg).Typeface =  type;
            }
        }

    }

    public abstract class BaseFragment<TViewModel> : BaseFragment
        where TViewModel : class, IMvxViewModel
    {

        protected BaseFragment()
        {
        }

        public new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }
}
