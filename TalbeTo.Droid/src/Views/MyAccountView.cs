/*
 * Activity for the account screen that sets fonts on its fields and mirrors the view model's save
 * state and busy flag. InitFields runs after base.OnCreate because its view lookups need the
 * content view in place. SaveButton and SaveButtonColor both feed the SetRightButton trigger,
 * which enables and colours the right-hand button, while IsBusy shows a progress bar and a
 * transparent layer over the form. Back presses go to the view model's navigation command.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using TalbeTo.Core.ViewModels;
using CyveVia.Core.Constants;
using CyveVia.Droid.Utils;
using CyveVia.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Color.Platforms.Android;
using System.Collections.Generic;

namespace TalbeTo.Droid.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "My Account")]
    public class MyAccountView : BaseActivity<MyAccountViewModel>
    {
        Button RightButton;
        protected override int LayoutResource => Resource.Layout.MyAccountView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            InitFields();
        }
        public override void OnBackPressed()
        {
            // base.OnBackPressed is not called, so leaving the screen is up to
            // NavigateBackCommand.
            ViewModel.NavigateBackCommand.Execute();
        }
        bool _setRightButton;
        public bool SetRightButton
        {
            get => _setRightButton;
            // The assigned value is ignored; each call reads SaveButton and SaveButtonColor
            // afresh, and since both are bound to this property, a change of either updates
            // enablement and colour together.
            set
            {
                RightButton.Enabled = ViewModel.SaveButton;
                RightButton.SetTextColor(ViewModel.SaveButtonColor.ToNativeColor());
            }
        }

        private void InitFields()
        {
            RightButton = (Button)this.FindViewById(Resource.Id.buttonRight);
            var fields1 = new List<TextView>() { this.FindViewById<TextView>(Resource.Id.myAccountSavedCards), this.FindViewById<TextView>(Resource.Id.myAccountSignOut) };
            var fields2 = new List<TextView>()
            {
                    this.FindViewById<TextView>(Resource.Id.myAccountFirstName),
                    this.FindViewById<TextView>(Resource.Id.myAccountLastName),
                    this.FindViewById<TextView>(Resource.Id.myAccountEmail),
                    this.FindViewById<TextView>(Resource.Id.myAccountMobilePhone),
                    this.FindViewById<TextView>(Resource.Id.myAccountHomePhone),
                    this.FindViewById<TextView>(Resource.Id.myAccountOfficePhone),
                    this.FindViewById<TextView>(Resource.Id.myAccountOldPassword),
                    this.FindViewById<TextView>(Resource.Id.myAccountNewPassword),
                    this.FindViewById<TextView>(Resource.Id.myAccountConfirmPassword)
            };
            // Field inputs get HelveticaConDeuBd, while the saved-cards and sign-out entries get
            // CourierBold.
            SetFont(fields2, ViewConstants.Fonts.HelveticaConDeuBd);
            SetFont(fields1, ViewConstants.Fonts.CourierBold);

            var _loading = base.FindViewById<ProgressBar>(Resource.Id.progressBar);
            var _loadingTransparentLayer = base.FindViewById<FrameLayout>(Resource.Id.progressLayer);
            var set = this.CreateBindingSet<MyAccountView, MyAccountViewModel>();
            set.Bind(this).For(v => v.SetRightButton).To(v => v.SaveButton);
            set.Bind(this).For(v => v.SetRightButton).To(v => v.SaveButtonColor);
            // The Visibility converter turns IsBusy into a view visibility for the spinner and for
            // the layer behind it.
            set.Bind(_loading).For(v => v.Visibility).To(vm => vm.IsBusy).WithConversion("Visibility");
            set.Bind(_loadingTransparentLayer).For(v => v.Visibility).To(vm => vm.IsBusy).WithConversion("Visibility");
            set.Apply();
        }
        public void SetFont(List<TextView> textFields, ViewConstants.Fonts font)
        {
            Typeface typeFace;
            // A missing font key leaves typeFace null, and every field keeps its current font.
            AndroidResources.GetCustomFonts(this.Assets).TryGetValue(font, out typeFace);
            foreach (TextView t in textFields)
            {
                if (typeFace != null)
                {
                    t.SetTypeface(typeFace, typeFace.Style);
                }
            }
        }

    }
}
