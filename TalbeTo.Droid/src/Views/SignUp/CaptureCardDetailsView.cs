/*
 * Shows a card-entry screen whose button starts the Braintree drop-in activity with a client token
 * taken from the view model. The drop-in result comes back through OnActivityResult. There, either
 * a nonce string or an exception is packed into a tuple and passed to
 * HandleBraintreeResultCommand. A cancelled drop-in sends nothing back to the view model.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Widget;

using TalbeTo.Core.ViewModels.SignUp;
using CyveVia.Droid.Views;
using MvvmCross.Binding.BindingContext;
using Com.Braintreepayments.Api.Dropin;
using Android.Content;

namespace TalbeTo.Droid.Views.SignUp
{
    [Activity(Label = "CaptureCardDetailsView")]
    public class CaptureCardDetailsView : BaseActivity<PaymentDetailViewModel>
    {
        protected override int LayoutResource => Resource.Layout.CaptureCardDetails;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // No bindings are declared between creating this set and applying it.
            var set = this.CreateBindingSet<CaptureCardDetailsView, PaymentDetailViewModel>();
            Button addpayMethodButton = this.FindViewById<Button>(Resource.Id.add_pay_method_button);
            addpayMethodButton.Click += ShowBraintreeDropIn;
            set.Apply();
        }

        private void ShowBraintreeDropIn(object sender, EventArgs e)
        {
            // BraintreeToken is read when the button is tapped, so the view model must have loaded
            // it by then.
            var dropInRequest = new DropInRequest().ClientToken(this.ViewModel.BraintreeToken);
            this.StartActivityForResult(dropInRequest.GetIntent(this), BT_REQUEST_CODE);
        }

        /// <summary>
        /// Request code that links the drop-in launch to its result; OnActivityResult ignores
        /// results that carry any other code.
        /// </summary>
        int BT_REQUEST_CODE = 1111;
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == BT_REQUEST_CODE)
            {

                string tokenResult = null;
                System.Exception ogError = null;
                // Was the Braintree result OK
                if (resultCode == Result.Ok)
                {
                    var bresult = (DropInResult)data.GetParcelableExtra(DropInResult.ExtraDropInResult);
                    tokenResult = bresult.PaymentMethodNonce.Nonce;
                }

                else
                {
                    // A cancel returns before the command runs, so the view model hears nothing
                    // when the user backs out of the drop-in.
                    if (resultCode == Result.Canceled)
                    {
                        return;
                    }
                    else
                    {
                        // Any result other than Ok or Canceled reads the error extra; if that
                        // extra is not a System.Exception, the as-cast leaves ogError null.
                        ogError = (data.GetSerializableExtra(DropInActivity.ExtraError)) as System.Exception;
                    }

                }

                // On success Item1 holds the nonce and Item2 is null; otherwise Item1 is null and
                // Item2 holds whatever error was read.
                this.ViewModel.HandleBraintreeResultCommand.Execute(new Tuple<string, System.Exception>(tokenResult, ogError));
            }
        }
    }
}
