/*
 * Fragment for the email step of password reset, shown in the content frame of the activity whose
 * view model is ForgotPasswordViewModel. OnCreateView returns a binding-inflated layout, so its
 * controls bind to ForgotPasswordSendViewModel. OnActivityCreated then sets fonts on the title,
 * send button, email field and cancel button.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using TalbeTo.Core.ViewModels;
using CyveVia.Core.Constants;
using CyveVia.Droid.CustomControls;
using CyveVia.Droid.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace TalbeTo.Droid.Views
{
    [MvxFragmentPresentation(typeof(ForgotPasswordViewModel), Resource.Id.content_frame)]
    [Register("ForgotPasswordSendView")]
    public class ForgotPasswordSendView : BaseFragment<ForgotPasswordSendViewModel>
    {
        private View view;

        protected override int FragmentId => Resource.Layout.ForgotPasswordSendView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            view = base.OnCreateView(inflater, container, savedInstanceState);

            // A null root means the fragment manager attaches the returned view to the container
            // itself, and the layout's root layout params are not applied.
            return this.BindingInflate(Resource.Layout.ForgotPasswordSendView, null);
        }

        /// <summary>
        /// Fonts are applied here rather than in OnCreateView, once the fragment is attached to its
        /// activity.
        /// </summary>
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            SetMessageFonts(ViewConstants.Fonts.AvenirMedium, Resource.Id.txtTitle, Resource.Id.sendResetPasswordEmail);
            SetMessageFonts(ViewConstants.Fonts.AvenirRoman, Resource.Id.editTxtEmail);
            SetMessageFonts(ViewConstants.Fonts.AvenirLight, Resource.Id.buttonCancel);  
        }

    }
}
