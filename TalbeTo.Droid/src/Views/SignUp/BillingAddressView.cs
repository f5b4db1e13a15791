/*
 * Shows a billing address form for BillingAddressViewModel. It looks up the card holder, street,
 * city, state and zip fields and sets their hints from the view model. It binds the progress bar
 * to IsBusy and binds UpgradeNavigation so that the view model can move the user to MyPlanView.
 * Touching the state spinner hides the soft keyboard before the spinner opens.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using TalbeTo.Core.ViewModels.SignUp;
using MvvmCross.Binding.BindingContext;
using TalbeTo.Core;
using Android.Views;
using Android.Views.InputMethods;
using Android.Graphics;
using CyveVia.Core.Constants;
using CyveVia.Droid.Views;

namespace TalbeTo.Droid.Views.SignUp
{
    [MvxActivityPresentation]
    [Activity(Label = "BillingAddressView")]
    public class BillingAddressView : BaseActivity<BillingAddressViewModel>, View.IOnTouchListener
    {
        Button _upgradeButton;
        EditText _cardHolderName, _billingStreetAddress, _city, _zipCode;
        Spinner _stateSpinner;
        /// <summary>
        /// The backing field is read by the getter but is never assigned.
        /// </summary>
        bool _upgradeNavigation;

        protected override int LayoutResource => Resource.Layout.fragment_billing_address;

        public bool UpgradeNavigation
        {
            get => _upgradeNavigation;
            set
            {
                // The setter checks the view model's own UpgradeNavigation flag; the incoming
                // value is not stored.
                if ((ViewModel as BillingAddressViewModel).UpgradeNavigation)
                {
                    // With ClearTop, if MyPlanView is already in the task, the activities above it
                    // are finished instead of a new copy being stacked.
                    var intent = new Intent(this, typeof(MyPlanView)).SetFlags(ActivityFlags.ClearTop);
                    StartActivity(intent);
                }
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // This set is applied with no bindings; InitControls creates and applies its own set.
            var set = this.CreateBindingSet<BillingAddressView, BillingAddressViewModel>();

            InitControls();
            InitFonts();
            set.Apply();
        }


        private void InitControls()
        {
            _cardHolderName = FindViewById<EditText>(Resource.Id.txt_card_holder_name_billingAddress);
            _billingStreetAddress = FindViewById<EditText>(Resource.Id.txt_street_billingAddress);
            _city = FindViewById<EditText>(Resource.Id.txt_city_billingAddress);
            _stateSpinner = FindViewById<Spinner>(Resource.Id.sp_state_billingAddress);
            _zipCode = FindViewById<EditText>(Resource.Id.txt_zip_billingAddress);

            var progressbar = FindViewById<ProgressBar>(Resource.Id.progressbarLoader);

            _cardHolderName.Hint = ViewModel.StringCardHolderName;
            _billingStreetAddress.Hint = ViewModel.StringBillingStreetAddress;
            _city.Hint = ViewModel.StringCity;
            _zipCode.Hint = ViewModel.StringZipCode;
            // The activity itself handles touches on the spinner through OnTouch below.
            _stateSpinner.SetOnTouchListener(this);

            // SrcAtop tints the spinner's background drawable, including its arrow, black.
            _stateSpinner.Background.SetColorFilter(Resources.GetColor(Resource.Color.black), PorterDuff.Mode.SrcAtop);

            _upgradeButton = FindViewById<Button>(Resource.Id.btn_upgrade_billingAddress);


            var set = this.CreateBindingSet<BillingAddressView, BillingAddressViewModel>();
            // The "Visibility" converter turns the IsBusy boolean into the progress bar's
            // visibility.
            set.Bind(progressbar).For(v => v.Visibility).To(vm => vm.IsBusy).WithConversion("Visibility", null);
            // Each change to the view model's UpgradeNavigation runs this view's setter, which may
            // start MyPlanView.
            set.Bind(this).For(v => v.UpgradeNavigation).To(vm => vm.UpgradeNavigation);

            set.Apply();
        }

        void InitFonts()
        {
            SetMessageFonts(ViewConstants.Fonts.LatoRegular, Resource.Id.txt_card_holder_name_billingAddress,
                Resource.Id.txt_street_billingAddress,
                Resource.Id.txt_city_billingAddress,
                Resource.Id.txt_zip_billingAddress);

            SetMessageFonts(ViewConstants.Fonts.LatoBlack, Resource.Id.txt_heading_billingAddress,
                 Resource.Id.btn_upgrade_billingAddress);
        }

        /// <summary>
        /// This always returns true, so the spinner never handles touches itself; the dropdown
        /// opens only through the PerformClick on Down.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            var action = e.Action;

            switch (action)
            {
                case MotionEventActions.Down:
                    try
                    {
                        var imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                        // The touched view's window token is used so this works even when no view
                        // has focus.
                        imm.HideSoftInputFromWindow(v.WindowToken, HideSoftInputFlags.NotAlways);
                        // The click comes after the keyboard is hidden, so the dropdown does not
                        // open under the keyboard.
                        v.PerformClick();
                        break;
                    }
                    catch (Exception ex)
                    {
                        // A failure while hiding the keyboard or clicking is only printed, and the
                        // touch is still reported as handled.
                        System.Console.WriteLine(ex.StackTrace);
                    }
                    break;
            }
            return true;
        }
    }
}
