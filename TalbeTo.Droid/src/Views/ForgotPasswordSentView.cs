/*
 * Confirmation screen shown after a reset email is sent, in the same content frame as the send
 * step, with a fade for every transition. OnCreateView returns a binding-inflated layout bound to
 * ForgotPasswordSentViewModel. OnActivityCreated copies the email address from the parent
 * activity's view model into this fragment's view model and then sets the fonts.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using TalbeTo.Core.ViewModels;
using CyveVia.Core.Constants;
using CyveVia.Droid.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace TalbeTo.Droid.Views
{
    /// <summary>
    /// The same fade is used for enter, exit and both back-stack transitions, so forward and back
    /// navigation look the same.
    /// </summary>
    [MvxFragmentPresentation(typeof(ForgotPasswordViewModel), Resource.Id.content_frame,
        enterAnimation: Resource.Animation.abc_fadein,
        exitAnimation: Resource.Animation.abc_fadeout,
        popEnterAnimation: Resource.Animation.abc_fadein,
        popExitAnimation: Resource.Animation.abc_fadeout)]
    [Register("ForgotPasswordSentView")]
    public class ForgotPasswordSentView : BaseFragment<ForgotPasswordSentViewModel>
    {
        protected override int FragmentId => Resource.Layout.ForgotPasswordSentView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var ignore = base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.ForgotPasswordSentView, null);
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // The cast relies on the host activity's view model being a ForgotPasswordViewModel,
            // which matches the presentation attribute; any other host throws InvalidCastException
            // here.
            var forgotPasswordSendViewModel = (ForgotPasswordViewModel)ParentActivity.ViewModel;
            // The sent screen shows the address held by the parent view model, so the user sees
            // the address the reset was requested for.
            ViewModel.Email = forgotPasswordSendViewModel.Email;
            InitFonts();
        }

        /// <summary>
        /// The title, the no-email title and the done button get the medium font; the body text
        /// gets the regular font.
        /// </summary>
        private void InitFonts(){
            // regular
            SetMessageFonts(ViewConstants.Fonts.AvenirRoman, Resource.Id.sentPasswordText);
            // medium
            SetMessageFonts(ViewConstants.Fonts.AvenirMedium, Resource.Id.doneSentPasswordBtn, Resource.Id.sentTextTitle, Resource.Id.noEmailSentTitle);
        }
    }
}
