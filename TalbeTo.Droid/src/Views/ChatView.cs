/*
 * Fragment shown as a cacheable tab of the landing screen that hosts a shared chats fragment
 * inside its own layout. Each resume inserts the chatsView fragment held by
 * SendBirdViewSupport.Instance into the chatsview container through the child fragment manager,
 * but only while that container is still empty.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Base;
using CyveVia.Droid.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;

namespace TalbeTo.Droid.Views
{
    /// <summary>
    /// IsCacheableFragment keeps this fragment for reuse between tab switches, and
    /// AddToBackStack=false adds no back-stack entry when it is shown.
    /// </summary>
    [MvxTabLayoutPresentation(TabLayoutResourceId = Resource.Id.tab_layout, ViewPagerResourceId = Resource.Id.viewpager, ActivityHostViewModelType = typeof(LandingViewModel), IsCacheableFragment = true, AddToBackStack = false)]
    [Register("ChatView")]
    public class ChatView : BaseFragment<ChatViewModel>
    {
        protected override int FragmentId => Resource.Layout.ChatView;

        #region Overrides of Fragment

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }
        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
        }
        public override void OnResume()
        {
            base.OnResume();
            // Adds the fragment only when it exists and the container holds nothing yet, so
            // repeated resumes don't stack a second copy over the first.
            if (IsResumed && ralveza.Android.Views.SendBirdViewSupport.Instance.chatsView != null && ChildFragmentManager.FindFragmentById(Resource.Id.chatsview) == null)
            {
                FragmentTransaction fragmentTransaction = ChildFragmentManager.BeginTransaction();
                fragmentTransaction.Add(Resource.Id.chatsview, ralveza.Android.Views.SendBirdViewSupport.Instance.chatsView);
                fragmentTransaction.Commit();
            }
        }
        #endregion
    }
}
