// Stand-in for the Braintree drop-in UI (not served here): billing answers unpaid. The drop-in screen ends cancelled
// with no payment; only a test's own code may build a DropInResult that carries a nonce.
using Android.App;
using Android.Content;
using Android.OS;
using Com.Braintreepayments.Api.Models;

namespace Com.Braintreepayments.Api.Dropin
{
    public class DropInRequest : Java.Lang.Object
    {
        private string _clientToken;

        public DropInRequest ClientToken(string clientToken)
        {
            _clientToken = clientToken;
            return this;
        }

        public Intent GetIntent(Context context)
        {
            return new Intent(context, typeof(DropInActivity)).PutExtra("client_token", _clientToken);
        }
    }

    public class DropInResult : Java.Lang.Object, IParcelable
    {
        public const string ExtraDropInResult = "com.braintreepayments.api.dropin.EXTRA_DROP_IN_RESULT";

        public PaymentMethodNonce PaymentMethodNonce { get; set; }
    }

    /// <summary>The payment screen: no card is ever taken here, so it always ends cancelled.</summary>
    public class DropInActivity : Activity
    {
        public const string ExtraError = "com.braintreepayments.api.dropin.EXTRA_ERROR";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetResult(Result.Canceled);
            Finish();
        }
    }
}

namespace Com.Braintreepayments.Api.Models
{
    public class PaymentMethodNonce : Java.Lang.Object
    {
        public PaymentMethodNonce(string nonce)
        {
            Nonce = nonce;
        }

        public string Nonce { get; }
    }
}
