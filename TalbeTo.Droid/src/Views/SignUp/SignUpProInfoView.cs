/*
 * Collects professional sign-up details on a map-based activity. It fills the hints for company
 * name and mobile number from the view model and applies fonts. StreetAddress is bound to a
 * write-only property whose setter turns the address text white once an address is set. The
 * activity also handles touches on the service spinner: on touch-down it hides the soft keyboard
 * and then turns the touch into a click.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using LanlaRia.Core.Models.Tasks;
using TalbeTo.Core.ViewModels.SignUp;
using CyveVia.Core.Constants;
using CyveVia.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using ralveza.Android.Views;

namespace TalbeTo.Droid.Views.SignUp
{
    [Activity(Label = "SignupProfessionalInfoView")]
    public class SignUpProInfoView : BaseMapActivity<SignUpProInfoViewModel>, View.IOnTouchListener
    {
        private TextView _addressTextView;
        private EditText _companyName;
        private EditText _city;
        private EditText _zipCode;
        private EditText _mobileNumber;
        private Spinner _providerSpinner;

        protected override int LayoutResource => Resource.Layout.SignupProInfo;

        /// <summary>
        /// A write-only target for the StreetAddress binding; the getter returns null and only the
        /// setter does any work.
        /// </summary>
        public string UpdateStreetAddress
        {
            get => null;
            set
            {
                // The colour changes only when the new address is non-empty and the view model
                // reports IsAddressSet; nothing here sets it back when either condition later
                // fails.
                if (!string.IsNullOrEmpty(value) && this.ViewModel.IsAddressSet)
                {
                    this._addressTextView.SetTextColor(Color.White);
                }
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Controls are looked up before the binding is applied, so _addressTextView is already
            // assigned when the binding first pushes StreetAddress into the setter.
            this.InitControls();
            this.InitFonts();

            var set = this.CreateBindingSet<SignUpProInfoView, SignUpProInfoViewModel>();
            set.Bind (this).For (v => v.UpdateStreetAddress).To (vm => vm.StreetAddress);
            set.Apply ();
        }

        private void InitControls()
        {
            this._addressTextView = this.FindViewById<TextView>(Resource.Id.text_address);
            this._companyName = this.FindViewById<EditText>(Resource.Id.edit_company_name);
            this._mobileNumber = this.FindViewById<EditText>(Resource.Id.edit_mobile_number);
            this._providerSpinner = this.FindViewById<Spinner>(Resource.Id.spinner_provide_service);

            this._companyName.Hint = this.ViewModel.StringBusinessName; 
            this._mobileNumber.Hint = this.ViewModel.StringMobileNumber; 

            // Sending the spinner's touches to this activity lets the keyboard close before the
            // dropdown opens.
            this._providerSpinner.SetOnTouchListener (this);
        }

        private void InitFonts()
        {
            this.SetMessageFonts(ViewConstants.Fonts.Gabriola, new[] { Resource.Id.edit_company_name, Resource.Id.edit_mobile_number });
            this.SetMessageFonts(ViewConstants.Fonts.Bold, new[] { Resource.Id.choose_service_topic, Resource.Id.select_services_topic });
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Only touch-down is acted on; every other action does nothing and is still reported
            // as consumed.
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    try
                    {
                        InputMethodManager imm = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
                        // The touched view's window token is used so this works even when no view
                        // has focus.
                        imm.HideSoftInputFromWindow(v.WindowToken, HideSoftInputFlags.NotAlways);
                        // OnTouch returns true, so the spinner's own touch handling does not run;
                        // the click raised here is what opens it.
                        v.PerformClick();
                    }
                    catch (Exception ex)
                    {
                        // A failure while hiding the keyboard or clicking is only written to the
                        // console, and the touch is still consumed.
                        System.Console.WriteLine(ex.StackTrace);
                    }
                    break;
            }
            return true;
        }

    }
}
