/*
 * Shows a payment screen that collects a cardholder name and then hands off to the Braintree
 * Drop-in UI. A binding watches the view model's ShowBrainTreeUI flag, and each time it changes
 * the ShowBraintreeUi setter runs and may open a name dialog. Confirming the dialog with a
 * non-empty name stores the name on the view model and starts the Drop-in activity.
 * OnActivityResult gets the outcome back and passes a nonce or an exception to the view model's
 * command, or resets the payment methods if the user cancelled.
 */
using Android.App;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Widget;
using TalbeTo.Core.Resources;
using TalbeTo.Core.ViewModels.Invoices;
using CyveVia.Core.Constants;
using CyveVia.Droid.Utils;
using CyveVia.Droid.Views;
using MvvmCross.Binding.BindingContext;
using Com.Braintreepayments.Api.Dropin;
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using AlertDialog = Android.Support.V7.App.AlertDialog;


namespace TalbeTo.Droid.Views.Invoice
{
    [MvvmCross.Platforms.Android.Presenters.Attributes.MvxActivityPresentation]
    [Activity(Label = "CollectPaymentView")]
    public class CollectPaymentView : BaseActivity<CollectPaymentViewModel>
    {
        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.CollectPayment;
            }
        }

        private bool _showBraintreeUi;
        /// <summary>
        /// This is the binding target. The setter ignores the incoming value and checks the view
        /// model flag directly, so a change to true opens the dialog.
        /// </summary>
        public bool ShowBraintreeUi
        {
            get
            {
                return _showBraintreeUi;
            }
            set
            {
                if (ViewModel.ShowBrainTreeUI)
                {
                    AlertWithInput();
                }
            }
        }

        private AlertDialog dialog;
        private TextInputEditText input;

        public void AlertWithInput()
        {
            input = new TextInputEditText(this);
            input.Hint = UiStrings.enter_cardholder_name;
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetIcon(Resource.Drawable.elsaria_icon);
            // The dialog spacing depends on the screen width in pixels. Example: at 1080 pixels
            // wide, width1 is 180 and width2 is 225. Below 500 pixels both are 50. Anything from
            // 500 to 800 keeps the defaults of 100 and 75.
            int width = Resources.DisplayMetrics.WidthPixels;
            float width1 = 100.0f;
            float width2 = 75.0f;
            if (width < 500) 
            {
                width1 = 50.0f;
                width2 = 50.0f;
            } 
            else if (width > 800)
            {
                width1 = 180.0f;
                width2 = 225.0f;
            }
            int padding = AndroidViewUtils.ConvertPixelsToDp(Resources.DisplayMetrics, width2);
            int padding1 = AndroidViewUtils.ConvertPixelsToDp(Resources.DisplayMetrics, width1);
            // The arguments go left, top, right, bottom. So the width2-based padding sets the left
            // and right spacing, and the width1-based padding1 sets the top and bottom.
            alert.SetView(input, padding, padding1, padding, padding1);
           
            alert.SetTitle(UiStrings.cardholder_name);
            alert.SetCancelable(true);

            alert.SetNegativeButton(UiStrings.cancel, (sender , e ) => { dialog.Cancel(); });

            // The empty delegate only makes the button appear. The real handler is attached after
            // Show, so the dialog does not close on its own when the name is blank.
            alert.SetPositiveButton(UiStrings.collect_payment_continue, delegate { });
            dialog = alert.Create();
            dialog.Show();
            // GetButton only returns the button once the dialog has been shown, which is why this
            // runs after Show.
            Android.Widget.Button btn = dialog.GetButton((int)DialogButtonType.Positive);
            btn.Click += PositiveButton_Click;
        }

        private void PositiveButton_Click(object sender, EventArgs e)
        {
            // The trimmed name is stored even when it is empty. Input made only of spaces trims to
            // "", so the dialog stays open with an error instead.
            ViewModel.CardHolder = input.Text.Trim();
            if (!string.IsNullOrEmpty(input.Text.Trim()))
            {
                ShowBraintreeDropIn();
                dialog.Dismiss();
            }
            else {
                input.Error = UiStrings.please_add_card_holder_name;
            }
        }

        private void ShowBraintreeDropIn() {
            var dropInRequest = new DropInRequest()
                                .ClientToken(ViewModel.BraintreeToken);
            // The request code passed here must match the check in OnActivityResult, or the result
            // will be ignored.
            StartActivityForResult(dropInRequest.GetIntent(this), BT_REQUEST_CODE);
        }

        int BT_REQUEST_CODE = 1111;

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Returns the Nonce Back
            if (requestCode == BT_REQUEST_CODE)
            {
                string nonce = null;
                Exception exc = null;
                // On Ok the nonce is set and exc stays null. On any result other than Ok or
                // Canceled the nonce stays null and exc is read from the extras. Either way both
                // go to the command as one tuple.
                if (resultCode == Result.Ok)
                {
                    var result = (DropInResult)data.GetParcelableExtra(DropInResult.ExtraDropInResult);
                    nonce = result.PaymentMethodNonce.Nonce;
                }
                else if (resultCode == Result.Canceled)
                {
                    // A cancel returns early, so the result command never runs for it.
                    ViewModel.ResetPaymentMethods();
                    return;
                }
                else
                {
                    exc = data.GetSerializableExtra("com.braintreepayments.api.dropin.EXTRA_ERROR") as Exception;
                }

                ViewModel.HandleBraintreeResultCommand.Execute(
                      new Tuple<string, Exception>(nonce, exc)
                );
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            
            var set = this.CreateBindingSet<CollectPaymentView, CollectPaymentViewModel>();
            // The binding runs one way from view model to view here, so each change of
            // ShowBrainTreeUI calls the ShowBraintreeUi setter.
            set.Bind(this).For(v => v.ShowBraintreeUi).To(vm => vm.ShowBrainTreeUI);
          
            set.Apply();

            InitViewModeFonts();

        }

        void InitViewModeFonts()
        {
            SetMessageFonts(
                  ViewConstants.Fonts.ItalicCaption,
                  Resource.Id.card_number_label,
                  Resource.Id.expiration_date_label,
                  Resource.Id.card_code_label,
                  Resource.Id.edit_card_link_label,
                  Resource.Id.use_different_card_link_label,
                  Resource.Id.payment_without_card_link_label
              );

            SetMessageFonts(ViewConstants.Fonts.BoldCaption, Resource.Id.amount_due_text);
        }

    }
}
