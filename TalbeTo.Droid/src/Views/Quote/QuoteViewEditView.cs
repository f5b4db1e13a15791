/*
 * Shows one quote in either a read-only view mode or an edit mode, switching on flags from
 * QuoteViewEditViewModel. OnCreate sets up the date, payment-method and appointment lists, fills
 * the hints and the coloured owner name, applies the fonts for both modes, and then wires the four
 * chat entry points. A binding from EditMode to HideKeyboard runs each time the mode changes:
 * outside edit mode it hides the soft keyboard, in edit mode it moves focus to the frame layout.
 * Opening a chat is gated by a flag on the view model's ChatHelper, and the back key runs
 * CancelQuoteCommand.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using CyveVia.Core.Constants;
using CyveVia.Core.ViewModels.Base.Shared;
using TalbeTo.Core.ViewModels.Quotes;
using TalbeTo.Droid.CustomControls;
using CyveVia.Droid.Views;
using Java.Lang;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using CyveVia.Droid.Utils;
using TalbeTo.Core.ViewModels.Services;
using CyveVia.Droid.CustomControls;
using System;
using System.Collections.Generic;
using MvvmCross.Plugin.Color.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.Commands;

namespace TalbeTo.Droid.Views.Quote
{
    [MvxActivityPresentation]
    [Activity(Label = "quote_view_edit_view")]
    public class QuoteViewEditView : BaseActivity<QuoteViewEditViewModel>
    {
        /// <summary>
        /// Focus target used when edit mode is entered, so no text field grabs focus first.
        /// </summary>
        FrameLayout _layout;
        CustomMvxRecyclerView _appointmentEditRecyclerView;

        bool _hideKeyboard;

        protected override int LayoutResource => Resource.Layout.quote_edit_view;

        /// <summary>
        /// Both font passes run no matter which mode is active, so views of the other mode are
        /// styled too.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            InitControls();
            InitViewFonts();
            InitEditFonts();
            // In view mode the window resizes for the keyboard and the keyboard starts hidden.
            if (ViewModel.ViewMode)
            {
                this.Window.SetSoftInputMode(SoftInput.AdjustResize | SoftInput.StateHidden);
            }
            ChatInit();
        }

        /// <summary>
        /// The upper and lower chat icon and text all lead to the same ChatAction.
        /// </summary>
        void ChatInit()
        {
            ImageView recentImageView = FindViewById<ImageView>(Resource.Id.quoteRecipientChatImageView);
            TextView recentTextView = FindViewById<TextView>(Resource.Id.quoteRecipientChatTextView);

            ImageView editImageView = FindViewById<ImageView>(Resource.Id.quoteRecipientLowerChatImageView);
            TextView editTextView = FindViewById<TextView>(Resource.Id.quoteRecipientLowerChatTextView);

            recentImageView.Click += (e, o) => { ChatAction(); };
            recentTextView.Click += (e, o) => { ChatAction(); };

            editImageView.Click += (e, o) => { ChatAction(); };
            editTextView.Click += (e, o) => { ChatAction(); };
        }

        /// <summary>
        /// The flag is cleared after every tap. The first tap while it is true starts a chat; later
        /// taps do nothing for as long as it stays false.
        /// </summary>
        public void ChatAction()
        {
            if (ViewModel.ChatHelper.CanClickChatButton)
                ralveza.Android.Views.SendBirdViewSupport.Instance.StartNewChat(ViewModel.ChatHelper.ResolvedUserId);
            ViewModel.ChatHelper.CanClickChatButton = false;
        }

        void InitControls()
        {
            _layout = FindViewById<FrameLayout>(Resource.Id.quote_edit_view_focus_layout);

            // Each RecyclerView gets its own LayoutManager, because Android does not allow one
            // manager instance to be attached to two recycler views.
            LinearLayoutManager layoutManager = new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false);
            MvxRecyclerView dateRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.quote_recipient_scheduled_date_chips);
            dateRecyclerView.SetLayoutManager(layoutManager);

            LinearLayoutManager layoutManagerPaymentMethods = new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false);
            MvxRecyclerView paymentMethodRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.quote_recipient_payment_methods);
            paymentMethodRecyclerView.SetLayoutManager(layoutManagerPaymentMethods);

            var recentTextView = FindViewById<TextView>(Resource.Id.quoteRecipientChatTextView);
            var editTextView = FindViewById<TextView>(Resource.Id.quoteRecipientLowerChatTextView);

            // Binding EditMode into HideKeyboard means each change of mode runs the keyboard and
            // focus logic in that setter.
            var bindingSet = this.CreateBindingSet<QuoteViewEditView, QuoteViewEditViewModel>();
            bindingSet.Bind(this)
                .For(v => v.HideKeyboard)
                .To(vm => vm.EditMode);
            bindingSet.Apply();

            dateRecyclerView.AddItemDecoration(new MarginItemDecoration(40));

            var workDescriptionHint = FindViewById<EditText>(Resource.Id.quoteEditWorkDescriptionText);
            var estimatedCostText = FindViewById<EditText>(Resource.Id.quoteEditEstimatedCostText);

            // Hints are copied once from the view model and are not bound.
            workDescriptionHint.Hint = ViewModel.WorkDescriptionHint;
            estimatedCostText.Hint = ViewModel.EstimatedCostHint;

            // Both chat labels show the owner name with the same colouring.
            SetOwnerNameColor(recentTextView);
            SetOwnerNameColor(editTextView);
            InitAppointmentRecyclerview();
        }

        private void InitAppointmentRecyclerview()
        {
            _appointmentEditRecyclerView = FindViewById<CustomMvxRecyclerView>(Resource.Id.itinerary_item_edit_recyclerview);
            // Maps the Regular font to the time_label id and passes the map to the adapter below.
            Dictionary<ViewConstants.Fonts, int[]> theFontSpecifications = new Dictionary<ViewConstants.Fonts, int[]>
            {
                {  ViewConstants.Fonts.Regular,new int[] {Resource.Id.time_label}}
            };

            // The adapter is built with this activity's binding context, the date chip id and the
            // recycler view it serves.
            var appointmentRecyclerViewAdapter = new DateRecyclerViewAdapter(this, (IMvxAndroidBindingContext)BindingContext, new[] { Resource.Id.date_selection_chip }, null, _appointmentEditRecyclerView, theFontSpecifications);
            _appointmentEditRecyclerView.Adapter = appointmentRecyclerViewAdapter;
        }

        /// <summary>
        /// Characters from index 3 to the end are coloured carnation and the first three keep the
        /// default colour. For example, a 10-character OwnerName colours indices 3 through 9. The
        /// text needs at least three characters for this range to be valid.
        /// </summary>
        private void SetOwnerNameColor(TextView textview)
        {
            int startSpan = 3;
            SpannableStringBuilder spannableContent = new SpannableStringBuilder(ViewModel.OwnerName);
            spannableContent.SetSpan(new ForegroundColorSpan(ViewConstants.ColorCarnation.ToNativeColor()),
                                     startSpan, spannableContent.Length(), SpanTypes.ExclusiveExclusive);
            textview.TextFormatted = spannableContent;
        }

        /// <summary>
        /// The pushed value is ignored; ViewModel.EditMode decides the action. The method returns
        /// straight after hiding the keyboard, so focus is requested only in edit mode.
        /// </summary>
        public bool HideKeyboard
        {
            get => _hideKeyboard;
            set
            {
                if (!ViewModel.EditMode)
                {
                    HideSoftKeyboard();
                    return;
                }
                _layout.RequestFocus();
            }
        }

        /// <summary>
        /// Some ids appear in more than one group, here and in InitEditFonts. For example,
        /// quoteRecipientChatTextView is listed for both SemiBold and Bold, so the call order
        /// decides which font is set last.
        /// </summary>
        void InitViewFonts()
        {
            SetMessageFonts(ViewConstants.Fonts.ExtraBold, new[] {
                Resource.Id.quoteWorkViewTitle,
                Resource.Id.quoteEstimatedCostViewTitle,
                Resource.Id.quoteEditPreferredDateTitleLabel,
                Resource.Id.quotePostedByTitle
            });

            SetMessageFonts(ViewConstants.Fonts.SemiBold, new[] {
                Resource.Id.quoteViewViewTitle,
                Resource.Id.quotePreferredDateViewTitle,
                Resource.Id.quotePostedByTextView,
                Resource.Id.quoteRecipientChatTextView
            });

            SetMessageFonts(ViewConstants.Fonts.Regular, new[] {
                Resource.Id.quoteEditAdditionalInformationText,
                Resource.Id.acceptRejectQuoteViewTitleTextView,
                Resource.Id.quoteCalendarDateColon
            });

            SetMessageFonts(ViewConstants.Fonts.Bold, new[] {
                Resource.Id.quoteRecipientChatTextView,
                Resource.Id.quoteRecipientDateDayOfWeek,
                Resource.Id.quoteRecipientChatDateOption,
                Resource.Id.quoteWorkViewValue
            });
        }

        /// <summary>
        /// Runs after InitViewFonts, so for ids shared with it, such as quoteWorkViewTitle, the
        /// settings here come last.
        /// </summary>
        void InitEditFonts()
        {
            SetMessageFonts(ViewConstants.Fonts.ExtraBold, new[] {
                Resource.Id.quoteEditAdditionalInformationTitle,
                Resource.Id.quoteEditEstimatedCostTitle,
                Resource.Id.quoteEditWorkDescriptionTitle,
                Resource.Id.quoteEditPreferredDateTitle
            });

            SetMessageFonts(ViewConstants.Fonts.SemiBold, new[] {
                Resource.Id.quoteWorkViewTitle,
                Resource.Id.quoteRecipientChatDateOption,
                Resource.Id.quoteRecipientLowerChatTextView,
                Resource.Id.quotePostedByLowerTitle
            });

            SetMessageFonts(ViewConstants.Fonts.Regular, new[] {
                Resource.Id.quoteEditAdditionalInformationText,
                Resource.Id.quoteEditEstimatedCostText,
                Resource.Id.quoteEditWorkDescriptionText,
                Resource.Id.quoteEditPreferredDateTextLabelValue,
                Resource.Id.quoteEditAlternateDateText
            });

            SetMessageFonts(ViewConstants.Fonts.Bold, new[] {
                Resource.Id.quoteRecipientLowerChatTextView,
                Resource.Id.quoteEditCancelQuoteText,
                Resource.Id.quoterEditSaveButtonAndroid,
                Resource.Id.quoteEditConfimDateChangeAndroid
            });
        }

        /// <summary>
        /// base.OnBackPressed is not called; pressing back runs CancelQuoteCommand, and any leaving
        /// of the screen depends on that command.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.CancelQuoteCommand.Execute();
        }

        /// <summary>
        /// Always returns true, so every touch passed here counts as handled; only the press-down
        /// action does any work.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            var action = e.Action;
            switch (action)
            {
                case MotionEventActions.Down:
                    {
                        try
                        {
                            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Activity.InputMethodService);
                            // The touched view's window token is used so this works even when
                            // nothing has focus.
                            inputMethodManager.HideSoftInputFromWindow(v.WindowToken, HideSoftInputFlags.NotAlways);
                            // The click is fired by hand because the touch event is consumed.
                            v.PerformClick();
                        }
                        catch (System.Exception exc)
                        {
                            // A failure in hiding the keyboard or in the click is only written to
                            // the console; the touch still returns true.
                            System.Console.WriteLine(exc.StackTrace);
                        }
                    }
                    break;
            }

            return true;
        }
    }
}
