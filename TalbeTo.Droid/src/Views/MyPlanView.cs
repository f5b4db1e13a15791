/*
 * Shows the user's plan screen. It binds a progress bar and a history list, applies custom fonts,
 * and styles the pending-status text. Tapping the top plan option launches a Braintree drop-in
 * payment UI. OnActivityResult matches the returned result by request code and passes the payment
 * nonce or error to the view model as a tuple.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Widget;
using TalbeTo.Core.ViewModels;
using TalbeTo.Droid.CustomControls;
using CyveVia.Core.Constants;
using CyveVia.Core.Extensions;
using CyveVia.Droid.CustomControls;
using CyveVia.Droid.Utils;
using CyveVia.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;
using System.Collections.Generic;
namespace TalbeTo.Droid.Views
{
	[MvxActivityPresentation, Activity(Label = "My Plan", LaunchMode = LaunchMode.SingleTask)]
	public class MyPlanView : BaseActivity<MyPlanViewModel>
    {
        /// <summary>
        /// Must match the check in OnActivityResult so the drop-in result is recognised.
        /// </summary>
        private readonly int BT_REQUEST_CODE = 1111;

        private CustomMvxRecyclerView _historyRecyclerView;
        private TextView CurrentPlanDescription;                    
        protected override int LayoutResource => Resource.Layout.activity_my_plan_view;
        private bool _setCurrentPlanDescription = false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            InitFields();
            
        }
        /// <summary>
        /// Back is handed to the view model's navigate-back command instead of the default activity
        /// finish.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.NavigateBackCommand.Execute();
        }

        /// <summary>
        /// Bound one-way to IsStatusPending. The setter ignores the incoming value and re-reads
        /// ViewModel.IsStatusPending. When pending, it sets the Roman typeface on the text after
        /// the first ':'; for "Status: Pending", ':' is at 6, so the span runs from 7 to the end.
        /// With no ':', IndexOf gives -1 and the span starts at 0.
        /// </summary>
        public bool SetCurrentPlanDescription 
        {
            get { return _setCurrentPlanDescription; }
            set {
                if (ViewModel.IsStatusPending)
                {
                    Android.Graphics.Typeface tf;

                    var customFontTypeFaceDict = AndroidResources.GetCustomFonts(this.Assets);
                    customFontTypeFaceDict.TryGetValue(ViewConstants.Fonts.Avenir_LT_Std_Roman, out tf);
                    int startPosition = ViewModel.CurrentPlanStatusDescription.IndexOf(':') + 1;
                    SpannableStringBuilder builder = new SpannableStringBuilder(ViewModel.CurrentPlanStatusDescription);
                    builder.SetSpan(new CustomTypefaceSpan(tf), startPosition, builder.Length(), 0);
                    CurrentPlanDescription.TextFormatted = builder;
                        
                }
            }
        }

        private void InitFields()
        {
            _historyRecyclerView = FindViewById<CustomMvxRecyclerView>(Resource.Id.history_recyclerview);
            // The adapter uses the single custom_history_item template for every row of the
            // history list.
            var adapter = new CustomRecyclerViewAdapter((IMvxAndroidBindingContext)this.BindingContext, new[] { Resource.Layout.custom_history_item }, null, _historyRecyclerView, null);
            _historyRecyclerView.Adapter = adapter;

            TextView textView18 = (TextView)this.FindViewById(Resource.Id.on_plan_since);
            TextView textView20 = (TextView)this.FindViewById(Resource.Id.my_plan_changed_date);
            TextView textView21 = (TextView)this.FindViewById(Resource.Id.changed_date_textview);
            CurrentPlanDescription = (TextView)this.FindViewById(Resource.Id.current_plan);
            TextView textViewPlan49 = (TextView)this.FindViewById(Resource.Id.text_plan_49);
            TextView textViewPlan99 = (TextView)this.FindViewById(Resource.Id.text_plan_99);
            TextView textViewPlan249 = (TextView)this.FindViewById(Resource.Id.text_plan_249);
            TextView textViewPlan999 = (TextView)this.FindViewById(Resource.Id.text_plan_999);
            ProgressBar progressBar = this.FindViewById<ProgressBar>(Resource.Id.progressbar);

            MyPlanView myPlanView = this;

            var bindingSet = this.CreateBindingSet<MyPlanView, MyPlanViewModel>();

            // The "Visibility" converter turns the IsBusy flag into the progress bar's visibility.
            bindingSet.Bind(progressBar).For(v => v.Visibility).To(vm => vm.IsBusy).WithConversion("Visibility");
            // Binding to this activity's own property lets changes in IsStatusPending re-run the
            // description styling.
            bindingSet.Bind(myPlanView).For(v => v.SetCurrentPlanDescription).To(v => v.IsStatusPending);
            bindingSet.Apply();

            TextView upgradePlanTextView = (TextView)this.FindViewById(Resource.Id.upgrade_plan_textview);

            var heavyTextViews = new List<TextView>() { textView20, textView21, textViewPlan99, textViewPlan249, textViewPlan999 };
            var romanTextViews = new List<TextView> { textView18, textViewPlan49, upgradePlanTextView };

            SetFont(heavyTextViews, ViewConstants.Fonts.Avenir_LT_Std_Heavy);
            SetFont(romanTextViews, ViewConstants.Fonts.Avenir_LT_Std_Roman);


          

          // text_plan_999 is fetched again here; it is the same view styled as heavy above and now
          // also starts the payment flow.
          TextView upgradeButton = this.FindViewById<TextView>(Resource.Id.text_plan_999);
            upgradeButton.Click += ShowBraintreeDropIn;

        }


        /// <summary>
        /// Opens the Braintree drop-in UI using the client token from the view model, under
        /// BT_REQUEST_CODE.
        /// </summary>
        private void ShowBraintreeDropIn(object sender, System.EventArgs e) 
        {
            var dropInRequest = new Com.Braintreepayments.Api.Dropin.DropInRequest().ClientToken(ViewModel.BraintreeToken);
            StartActivityForResult(dropInRequest.GetIntent(this), BT_REQUEST_CODE);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) 
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Results for other request codes only reach the base handler.
            if (requestCode == BT_REQUEST_CODE) 
            {
                string nonce = null;
                Exception ex = null;

                // On success only the nonce is filled. On an error result only the exception may
                // be filled, and it stays null if the extra is not an Exception.
                if (resultCode == Result.Ok)
                {
                    var result = (Com.Braintreepayments.Api.Dropin.DropInResult)data.GetParcelableExtra(Com.Braintreepayments.Api.Dropin.DropInResult.ExtraDropInResult);
                    nonce = result.PaymentMethodNonce.Nonce;

                }
                else 
                {
                    // A cancelled drop-in returns without notifying the view model.
                    if (resultCode == Result.Canceled) 
                        return;

                    ex = data.GetSerializableExtra(Com.Braintreepayments.Api.Dropin.DropInActivity.ExtraError) as Exception;

                }

                ViewModel.HandleBraintreeResultCommand.Execute(new Tuple<string, Exception>(nonce, ex));
                


            }
        }

        /// <summary>
        /// Looks the typeface up once for the whole list. If the font is not found, every view
        /// keeps its current typeface.
        /// </summary>
        public void SetFont(List<TextView> textFields, ViewConstants.Fonts font)
        {
            var customFontTypeFaceDict = AndroidResources.GetCustomFonts(this.Assets);
            Android.Graphics.Typeface tf;
            customFontTypeFaceDict.TryGetValue(font, out tf);

            foreach (TextView t in textFields)
            {
                if (tf != null)
                {
                    t.SetTypeface(tf, tf.Style);
                }
            }

        }



    }
}
