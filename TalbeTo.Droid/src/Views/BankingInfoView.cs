/*
 * Shows a form for entering banking details. InitControls is called once from OnCreate after the
 * base setup. It looks up every label, input and layout in banking_info_view, copies the input
 * hints from the view model's placeholder strings, applies the custom fonts and wires the
 * bindings. Afterwards the view model drives the screen through bindings only: changes to
 * SaveButtonColor reach SetRightButton, which restyles the right button, and IsBusy shows or hides
 * the progress bar and its overlay. The back key is handed to the view model's NavigateBackCommand
 * instead of closing the activity directly.
 */
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Android.Text;
using FFImageLoading.Cross;
using CyveVia.Core.Constants;
using TalbeTo.Core.ViewModels;
using TalbeTo.Droid.CustomControls;
using CyveVia.Droid.Views;
using CyveVia.Droid.CustomControls;
using Java.Lang;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System.Collections.Generic;
using Android.Util;
using CyveVia.Droid.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Color.Platforms.Android;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Base;

namespace TalbeTo.Droid.Views
{
    /// <summary>
    /// MvvmCross presents this view model as its own Android activity.
    /// </summary>
    [MvxActivityPresentation]
    [Activity(Label = "BankingInfoView")]
    public class BankingInfoView : BaseActivity<BankingInfoViewModel>
    {
        /// <summary>
        /// View references in this class are null until InitControls has run; the headings only
        /// have their font changed, they are never bound.
        /// </summary>
        TextView _letsAddYourBusiness;
        TextView _bankAccountHolderTypeHeading;
        TextView _businessNameHeading;
        TextView _firstNameHeading;
        TextView _lastNameHeading;
        TextView _accountPurposeHeading;
        TextView _accountNumberHeading;
        TextView _branchCodeHeading;

        /// <summary>
        /// Editable fields. All of them except _accountPurposeText get a view-model hint and are
        /// registered with AndroidViewUtils.
        /// </summary>
        ClearableTextEditView _businessName;
        ClearableTextEditView _firstName;
        ClearableTextEditView _lastName;
        ClearableTextEditView _accountNumber;
        ClearableTextEditView _branchCode;
        ClearableTextEditView _accountPurposeText;

        EditText _bankAccountHolderTypeText;
        LinearLayout _focusLinearLayout;
        Android.Support.Design.Widget.TextInputLayout _businessNameLayout;
        Android.Support.Design.Widget.TextInputLayout _firstNameLayout;
        Android.Support.Design.Widget.TextInputLayout _lastNameLayout;
        Android.Support.Design.Widget.TextInputLayout _accountNumberLayout;
        Android.Support.Design.Widget.TextInputLayout _branchCodeLayout;
        NestedScrollView _scrollView;
        /// <summary>
        /// Its enabled state and text colour are set only through the SetRightButton binding.
        /// </summary>
        Button RightButton;

        bool _setRightButton;

        /// <summary>
        /// Layout id given to the base activity; every id looked up in InitControls is expected to
        /// exist in this layout.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.banking_info_view;


        /// <summary>
        /// InitControls runs after base.OnCreate because it reads both layout views and ViewModel.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            InitControls();
        }

        /// <summary>
        /// base.OnBackPressed is not called, so leaving this screen depends entirely on what
        /// NavigateBackCommand does.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.NavigateBackCommand.Execute();
        }

        /// <summary>
        /// Binding target for SaveButtonColor. The setter ignores the pushed value and reads
        /// SaveButton and SaveButtonColor straight from the view model, so every colour change also
        /// refreshes whether the button is enabled.
        /// </summary>
        public bool SetRightButton
        {
            get => _setRightButton;
            set
            {
                RightButton.Enabled = ViewModel.SaveButton;
                RightButton.SetTextColor(ViewModel.SaveButtonColor.ToNativeColor());
            }
        }

        /// <summary>
        /// Order matters here: views must be found before hints, fonts and bindings touch them, and
        /// set.Apply at the end is what activates the bindings.
        /// </summary>
        void InitControls()
        {
            // A plain cast is used here, so a view with this id that is not a Button fails
            // immediately.
            RightButton = (Button)FindViewById(Resource.Id.rightButton);
            _letsAddYourBusiness = FindViewById<TextView>(Resource.Id.lets_add_your_business_text_view);
            _bankAccountHolderTypeText = FindViewById<EditText>(Resource.Id.banking_info_account_holder_type_text);
            _businessName = FindViewById<ClearableTextEditView>(Resource.Id.business_name_text);
            _firstName = FindViewById<ClearableTextEditView>(Resource.Id.first_name_text);
            _lastName = FindViewById<ClearableTextEditView>(Resource.Id.last_name_text);
            _accountPurposeText = FindViewById<ClearableTextEditView>(Resource.Id.account_purpose_text);
            _accountNumber = FindViewById<ClearableTextEditView>(Resource.Id.account_number_text);
            _branchCode = FindViewById<ClearableTextEditView>(Resource.Id.branch_code_text);
            _bankAccountHolderTypeHeading = FindViewById<TextView>(Resource.Id.banking_info_account_holder_type_heading);
            _businessNameHeading = FindViewById<TextView>(Resource.Id.business_name_heading);
            _firstNameHeading = FindViewById<TextView>(Resource.Id.first_name_heading);
            _lastNameHeading = FindViewById<TextView>(Resource.Id.last_name_heading);
            _accountPurposeHeading = FindViewById<TextView>(Resource.Id.account_purpose_heading);
            _accountNumberHeading = FindViewById<TextView>(Resource.Id.account_number_heading);
            _branchCodeHeading = FindViewById<TextView>(Resource.Id.branch_code_heading);
            // Hints are set once from the view model; later changes to the placeholder properties
            // are not reflected, because they are not bound.
            _businessName.Hint = ViewModel.BusinessBankAccountNamePlaceholder;
            _firstName.Hint = ViewModel.FirstNamePlaceholder;
            _lastName.Hint = ViewModel.LastNamePlaceholder;
            _accountNumber.Hint = ViewModel.AccountNumberPlaceholder;
            _branchCode.Hint = ViewModel.BranchCodePlaceholder;
            _focusLinearLayout = FindViewById<LinearLayout>(Resource.Id.focus_layout);
            _scrollView = FindViewById<NestedScrollView>(Resource.Id.scroll_view);
            _businessNameLayout = FindViewById<TextInputLayout>(Resource.Id.business_name_text_layout);
            _firstNameLayout = FindViewById<TextInputLayout>(Resource.Id.first_name_text_layout);
            _lastNameLayout = FindViewById<TextInputLayout>(Resource.Id.last_name_text_layout);
            _accountNumberLayout = FindViewById<TextInputLayout>(Resource.Id.account_number_text_layout);
            _branchCodeLayout = FindViewById<TextInputLayout>(Resource.Id.branch_code_text_layout);

            // Each input is paired with its own TextInputLayout but shares the focus layout and
            // scroll view. The account-purpose field is left out.
            AndroidViewUtils.AddScrollToErrorOnEditTextInit(_businessName, _focusLinearLayout, _businessNameLayout, _scrollView);
            AndroidViewUtils.AddScrollToErrorOnEditTextInit(_firstName, _focusLinearLayout, _firstNameLayout, _scrollView);
            AndroidViewUtils.AddScrollToErrorOnEditTextInit(_lastName, _focusLinearLayout, _lastNameLayout, _scrollView);

            AndroidViewUtils.AddScrollToErrorOnEditTextInit(_accountNumber, _focusLinearLayout, _accountNumberLayout, _scrollView);
            AndroidViewUtils.AddScrollToErrorOnEditTextInit(_branchCode, _focusLinearLayout, _branchCodeLayout, _scrollView);
            // The "header" group contains the editable fields as well, so typed text uses SemiBold
            // and headings use Bold. The account holder type and account purpose inputs keep the
            // layout's font.
            List<TextView> blockHeaderTextViews = new List<TextView> { _letsAddYourBusiness, _businessName, _firstName, _lastName, _accountNumber, _branchCode };
            List<TextView> blockLabelTextViews = new List<TextView> { _bankAccountHolderTypeHeading, _businessNameHeading, _firstNameHeading,
                                                                      _lastNameHeading, _accountPurposeHeading, _accountNumberHeading, _branchCodeHeading };

            SetFont(blockHeaderTextViews, ViewConstants.Fonts.SemiBold);
            SetFont(blockLabelTextViews, ViewConstants.Fonts.Bold);
            ProgressBar progress = FindViewById<ProgressBar>(Resource.Id.progress);
            FrameLayout overlay = FindViewById<FrameLayout>(Resource.Id.progress_overlay);

            // Pushing SaveButtonColor into SetRightButton keeps the right button in step with the
            // view model.
            var set = this.CreateBindingSet<BankingInfoView, BankingInfoViewModel>();
            set.Bind(this)
                .For(v => v.SetRightButton)
                .To(vm => vm.SaveButtonColor);
            // With the "Visibility" converter, IsBusy true shows the spinner and its overlay and
            // false hides both, so they always appear and disappear together.
            set.Bind(progress)
                .For(v => v.Visibility)
                .To(vm => vm.IsBusy)
                .WithConversion("Visibility");
            set.Bind(overlay)
                .For(v => v.Visibility)
                .To(vm => vm.IsBusy)
                .WithConversion("Visibility");
            // None of the bindings above take effect until Apply is called.
            set.Apply();
        }

        /// <summary>
        /// The custom-font dictionary is fetched from the assets once per call, not once per view.
        /// </summary>
        public void SetFont(List<TextView> textFields, ViewConstants.Fonts font)
        {
            // If the requested font is not in the dictionary, TryGetValue leaves typeface null.
            AndroidResources.GetCustomFonts(Assets).TryGetValue(font, out var typeface);
            foreach (var view in textFields)
            {
                // With a null typeface every view keeps its current font. Otherwise the typeface's
                // own Style is passed, so no extra bold or italic is added.
                if (typeface != null)
                    view.SetTypeface(typeface, typeface.Style);
            }
        }
    }
}
