/*
 * Builds the Android screen for creating or editing a customer. OnCreate first looks up the views
 * and wires the progress-bar binding (InitControls), then applies fonts, and in edit mode tints
 * the field underlines gray and keeps the keyboard hidden. The view model supplies the hint texts,
 * decides whether the fields can be edited, and handles the back action. The state spinner gets a
 * touch handler that closes the keyboard before its drop-down opens. OnResume moves focus to the
 * outer layout before the base resume runs.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using TalbeTo.Core.Resources;
using TalbeTo.Core.ViewModels.Customers;
using CyveVia.Core.Constants;
using CyveVia.Droid.Utils;
using CyveVia.Droid.Views;
using MvvmCross.Binding.BindingContext;

namespace TalbeTo.Droid.Views.Customer
{
    [Activity(Label = "CreateEditCustomerView")]
    public class CustomerCreateEditView : BaseActivity<CustomerCreateEditViewModel>, View.IOnTouchListener
    {
        /// <summary>
        /// The view fields stay null until InitControls fills them, so any code that reads them
        /// must run after that call.
        /// </summary>
        EditText _customerName;
        EditText _customerLastName;
        EditText _customerStreetAddress;
        EditText _customerCity;
        EditText _customerState;
        EditText _customerZip;
        EditText _customerEmail;
        EditText _customerMobile;
        EditText _notes;
        LinearLayout layout;

        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.CreateCustomerView;
            }
        }

        /// <summary>
        /// The state uses a Spinner rather than an EditText, so it is also left out of the font
        /// list in InitFonts.
        /// </summary>
        private Spinner _customerStateSpinner;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // InitControls has to run first because the edit-mode block below reads the fields it
            // assigns.
            InitControls();
            InitFonts();


            // Only edit mode changes the keyboard and the tint. In create mode the keyboard uses
            // the default input mode and the underlines keep their theme color.
            if (ViewModel.IsEditMode)
            {
                Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
                // One ColorStateList is shared by all eight inputs. The notes field is not in this
                // list and keeps its normal tint.
                var colorStateList = ColorStateList.ValueOf(Color.LightGray);
                _customerName.BackgroundTintList = colorStateList;
                _customerLastName.BackgroundTintList = colorStateList;
                _customerStreetAddress.BackgroundTintList = colorStateList;
                _customerCity.BackgroundTintList = colorStateList;
                _customerStateSpinner.BackgroundTintList = colorStateList;
                _customerZip.BackgroundTintList = colorStateList;
                _customerEmail.BackgroundTintList = colorStateList;
                _customerMobile.BackgroundTintList = colorStateList;
            }
        }

        private void InitControls()
        {
            _customerName = FindViewById<EditText>(Resource.Id.customer_first_name);
            _customerLastName = FindViewById<EditText>(Resource.Id.customer_last_name);
            _customerStreetAddress = FindViewById<EditText>(Resource.Id.customer_street_address);
            _customerCity = FindViewById<EditText>(Resource.Id.customer_city);
            _customerStateSpinner = FindViewById<Spinner>(Resource.Id.customer_state_spinner);
            _customerZip = FindViewById<EditText>(Resource.Id.customer_zip);
            _customerEmail = FindViewById<EditText>(Resource.Id.customer_email);
            _customerMobile = FindViewById<EditText>(Resource.Id.customer_mobile_number);
            _notes = FindViewById<EditText>(Resource.Id.invoice_notes);
            layout = FindViewById<LinearLayout>(Resource.Id.linllayout);

            // The progress bar is kept only as a local, because after the binding is set up its
            // visibility follows the view model.
            var pd_indeterminate = FindViewById<ProgressBar>(Resource.Id.pd_indeterminate);

            _customerName.Hint = ViewModel.StringName;
            _customerLastName.Hint = ViewModel.StringLastName;
            _customerStreetAddress.Hint = ViewModel.StringStreetAddress;
            _customerCity.Hint = ViewModel.StringCity;
            _customerZip.Hint = ViewModel.StringZipCode;
            _customerEmail.Hint = ViewModel.StringEmail;
            _customerMobile.Hint = ViewModel.StringMobileNumber;
            _notes.Hint = "Add notes here";

            // When the customer is a registered user, the personal and address fields are disabled
            // and only the notes field stays editable. For any other customer, everything stays
            // editable.
            var customerEnabled = !ViewModel.ProCustomer.IsRegisteredUser;
            _customerName.Enabled = customerEnabled;
            _customerLastName.Enabled = customerEnabled;
            _customerStreetAddress.Enabled = customerEnabled;
            _customerCity.Enabled = customerEnabled;
            _customerStateSpinner.Enabled = customerEnabled;
            _customerZip.Enabled = customerEnabled;
            _customerEmail.Enabled = customerEnabled;
            _customerMobile.Enabled = customerEnabled;

            // Passing this sends the spinner's touches to OnTouch below, which hides the keyboard
            // before the drop-down appears.
            _customerStateSpinner.SetOnTouchListener(this);
            _customerStateSpinner.Background.SetColorFilter(Resources.GetColor(Resource.Color.spinner_line),
                PorterDuff.Mode.SrcAtop);

            var set = this.CreateBindingSet<CustomerCreateEditView, CustomerCreateEditViewModel>();
            // The "Visibility" converter turns the IsBusy flag into a view visibility, so the
            // spinner shows only while the view model is busy.
            set.Bind(pd_indeterminate)
                .For(v => v.Visibility)
                .To(vm => vm.IsBusy)
                .WithConversion("Visibility");

            set.Apply();
        }

        void InitFonts()
        {
            SetMessageFonts(
                // Edit Texts
                ViewConstants.Fonts.Edittext,
                Resource.Id.customer_first_name,
                Resource.Id.customer_last_name,
                Resource.Id.customer_street_address,
                Resource.Id.customer_city,
                Resource.Id.customer_zip,
                Resource.Id.customer_email,
                Resource.Id.customer_mobile_number,
                Resource.Id.invoice_notes
                );

            // Text Views
            SetMessageFonts(
                    ViewConstants.Fonts.HeadingThree,
                    Resource.Id.CreateCustomerHeadingTxt,
                    Resource.Id.customer_state_spinner_help_text);

            // Cards
            SetMessageFonts(
                    ViewConstants.Fonts.SmallBold,
                    Resource.Id.card_label);
        }

        /// <summary>
        /// Handles touches on the state spinner only, because that is the only view this class is
        /// registered on.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            var action = e.Action;
            // Check when user clicks the view. When user clicks, Drop Down menu shows Options 
            switch (action)
            {
                case MotionEventActions.Down:
                    try
                    {
                        // Hide the Keyboard
                        var inputManager = (InputMethodManager)GetSystemService(InputMethodService);
                        // The touched view's window token is used so this works even when no view
                        // has focus.
                        inputManager.HideSoftInputFromWindow(v.WindowToken, HideSoftInputFlags.NotAlways);
                        // The Down event is consumed by returning true below, so the spinner never
                        // sees it. PerformClick opens the drop-down by hand.
                        v.PerformClick();
                    }
                    catch (Exception ex)
                    {

                        Console.WriteLine(ex.StackTrace);
                    }
                    break;
            }
            // Returning true for every action, not just Down, means the spinner's own touch
            // handling never runs.
            return true;
        }

        /// <summary>
        /// The base method is not called, so the activity does not finish by itself. Leaving the
        /// screen is up to the cancel command.
        /// </summary>
        public override void OnBackPressed()
        { 
            ViewModel.CancelCustomerCommand.Execute();
        }
    
        protected override void OnResume()
        {
            // Focus goes to the container layout before the base resume runs, so the screen does
            // not open with a text field already focused.
            layout.RequestFocus();
            base.OnResume();
        }
    }
}
