using System;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Widget;

namespace CyveVia.Droid.CustomControls
{
    /// <summary>
    /// Asks to confirm a payment with the saved card: the action button runs the action callback, the
    /// continue button awaits the continue callback, and each of the three buttons closes the dialog.
    /// </summary>
    public class ShowPaymentDialog : Dialog
    {
        private readonly string _description;
        private readonly string _price;
        private readonly string _cardHolderName;
        private readonly string _maskedCardNumber;
        private readonly string _actionText;
        private readonly string _cancelText;
        private readonly string _continueText;
        private readonly Action _actionCallback;
        private readonly Func<Task> _continueCallback;

        public ShowPaymentDialog(Activity activity, string description, string price, string cardHolderName, string maskedCardNumber,
            string actionText, string cancelText, string continueText, Action actionCallback, Func<Task> continueCallback)
            : base(activity)
        {
            _description = description;
            _price = price;
            _cardHolderName = cardHolderName;
            _maskedCardNumber = maskedCardNumber;
            _actionText = actionText;
            _cancelText = cancelText;
            _continueText = continueText;
            _actionCallback = actionCallback;
            _continueCallback = continueCallback;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.payment_dialog_layout);
            FindViewById<TextView>(Resource.Id.hk_description).Text = _description;
            FindViewById<TextView>(Resource.Id.hk_price).Text = _price;
            FindViewById<TextView>(Resource.Id.hk_cardHolderName).Text = _cardHolderName;
            FindViewById<TextView>(Resource.Id.hk_maskedNumber).Text = _maskedCardNumber;
            var action = FindViewById<TextView>(Resource.Id.hk_action_text);
            var cancelButton = FindViewById<Button>(Resource.Id.cancel_button);
            var continueButton = FindViewById<Button>(Resource.Id.continue_button);
            action.Text = _actionText;
            cancelButton.Text = _cancelText;
            continueButton.Text = _continueText;

            cancelButton.Click += (sender, e) => Dismiss();
            action.Click += (sender, e) =>
            {
                action.Enabled = false;
                _actionCallback?.Invoke();
                Dismiss();
            };
            continueButton.Click += async (sender, e) =>
            {
                continueButton.Enabled = false;
                if (_continueCallback != null)
                {
                    await _continueCallback();
                }
                Dismiss();
            };
        }
    }
}
