/*
 * Sets up the account-info sign-up screen. It finds the first name, last name, email, password and
 * confirm-password fields and fills their hints from the view model's strings. It then gives the
 * fields, the error labels and the title and message their own fonts. Controls are set up after
 * the base OnCreate, so the view model and the layout are already in place.
 */
using Android.App;
using Android.Widget;

using Android.OS;
using TalbeTo.Core.ViewModels.SignUp;
using CyveVia.Droid.Views;
using CyveVia.Core.Constants;
using Android.Views.InputMethods;

namespace TalbeTo.Droid.Views.SignUp
{
    [Activity(Label = "SignupAccountInfoView")]
    public class SignUpAccInfoView : BaseActivity<SignUpAccInfoViewModel>
    {
        private EditText _firstName;
        private EditText _lastName;
        private EditText _email;
        private EditText _password;
        private EditText _confirmPassword;

        protected override int LayoutResource => Resource.Layout.SignupAccInfo;


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.SignupAccInfo);
            this.InitControls();
            this.InitFonts();
        }



        private void InitControls()
        {
            // Each lookup must find its view; a missing id leaves the field null, and the hint
            // assignment below then throws.
            this._firstName = this.FindViewById<EditText>(Resource.Id.edit_first_name);
            this._lastName = this.FindViewById<EditText>(Resource.Id.edit_last_name);
            this._email = this.FindViewById<EditText>(Resource.Id.edit_email_address);
            this._password = this.FindViewById<EditText>(Resource.Id.edit_password);
            this._confirmPassword = this.FindViewById<EditText>(Resource.Id.edit_confirm_password);

            // The placeholder text comes from the view model, so its strings decide what each
            // empty field shows.
            this._firstName.Hint = this.ViewModel.StringFirstName;
            this._lastName.Hint = this.ViewModel.StringLastName;
            this._email.Hint = this.ViewModel.StringEmailAddress;
            this._password.Hint = this.ViewModel.StringPassword;
            this._confirmPassword.Hint = this.ViewModel.StringConfirmPassword;
        }

        private void InitFonts()
        {
            // Each call applies one font to every view id in its array: input fields get one font,
            // the error labels the bold font, and the title and message another.
            this.SetMessageFonts(ViewConstants.Fonts.Gabriola, new[] { Resource.Id.edit_first_name, Resource.Id.edit_last_name, Resource.Id.edit_email_address, Resource.Id.edit_password, Resource.Id.edit_confirm_password });

            this.SetMessageFonts(ViewConstants.Fonts.Bold, new[] { Resource.Id.errors_label, Resource.Id.acc_info_error });
            this.SetMessageFonts(ViewConstants.Fonts.Demi, new[] { Resource.Id.text_title, Resource.Id.text_message });
        }
    }
}
