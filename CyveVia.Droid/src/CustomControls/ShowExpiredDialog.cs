/*
 * Displays a dialog built from a fixed layout, filling its description, price, expiry text, action
 * and cancel views with strings given to the constructor. The constructor only stores these
 * values; OnCreate inflates the layout, copies the text in, applies fonts and wires both buttons.
 * Fonts are looked up from the current top activity resolved through the MvvmCross IoC container,
 * so that service must be registered before the dialog is shown. Each button disables itself
 * before dismissing, and the action view runs the stored callback first.
 */
using System;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.OS;
using MvvmCross.Platforms.Android;
using MvvmCross;
using Color = Android.Graphics.Color;
using Android.Content;
using static Android.Views.ViewGroup;
using LP = Android.Views.ViewGroup.LayoutParams;
using LPL = Android.Widget.LinearLayout.LayoutParams;
using CyveVia.Core.Constants;
using CyveVia.Droid.Utils;

namespace CyveVia.Droid.CustomControls
{
	public class ShowExpiredDialog : Dialog
	{
		string _description { get; set; }
		string _price { get; set; }
		string _expiredDescription { get; set; }
		string _actionText { get; set; }
		string _cancelText { get; set; }

		Context context;
		Action _actionCallback { get; set; }

        public ShowExpiredDialog(Activity activity, string description, string price, string expiredDescription, string actionText, string cancelText, Action actionCallback)
			: base(activity)
        {
			_description = description;
			_price = price;
			_expiredDescription = expiredDescription;
			_actionText = actionText;
			_cancelText = cancelText;
            _actionCallback = actionCallback;

            var myContext = activity.BaseContext;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

			// The lookups below need these IDs in this layout, because their results are used
			// without null checks.
			SetContentView(Resource.Layout.expired_dialog_layout);

			TextView descriptionText = FindViewById<TextView>(Resource.Id.hk_description);
			TextView price = FindViewById<TextView>(Resource.Id.hk_price);
			TextView expiredDescription = FindViewById<TextView>(Resource.Id.hk_expired_description);
			TextView action = FindViewById<TextView>(Resource.Id.hk_action_text);
			Button cancelButton = FindViewById<Button>(Resource.Id.cancel_button);

			descriptionText.Text = _description;
			price.Text = _price;
			expiredDescription.Text = _expiredDescription;
			action.Text = _actionText;
			cancelButton.Text = _cancelText;

            SetFonts();

			cancelButton.Click += (sender, e) =>
			{
				// Disabling before Dismiss means a second quick tap does nothing while the dialog
				// closes.
				cancelButton.Enabled = false;
				Dismiss();
			};

			action.Click += async (sender, e) =>
			{
                action.Enabled = false;
				// The callback runs synchronously before Dismiss, so an exception from it leaves
				// the dialog open with the action disabled.
				_actionCallback();
				Dismiss();
				
			};

		}

		private void SetFonts()
        {
			SetMessageFonts(ViewConstants.Fonts.Bold, Resource.Id.hk_description, Resource.Id.hk_price, Resource.Id.hk_action_text, Resource.Id.cancel_button);
			SetMessageFonts(ViewConstants.Fonts.Light, Resource.Id.hk_expired_description);
        }

		public void SetMessageFonts(ViewConstants.Fonts fontType, params int[] messages)
        {
			var currentTopActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
			var topActivity = currentTopActivity.Activity;

			AndroidResources.GetCustomFonts(topActivity.BaseContext.Assets).TryGetValue(fontType, out var typeFace);

			// With no font for this type in the map, the views keep their default typeface.
			if (typeFace == null) return;

			foreach (int message in messages)
            {
				var textView = FindViewById<TextView>(message);
				// IDs missing from the inflated layout are skipped instead of failing.
				if (textView != null)
					textView.Typeface = typeFace;
			}
        }
    }
}
