/*
 * Shows the paged list of quotes. InitFields, called once from OnCreate, styles the title, error
 * and no-records texts and sets up the main recycler view. The list gets a vertical layout
 * manager, a swipe handler through ItemTouchHelper, and a scroll listener that asks the view model
 * for the next page. The notifier and fetch command are read each time they are needed rather than
 * captured once.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Widget;
using CyveVia.Core.Constants;
using CyveVia.Core.ViewModels.Base.Shared;
using TalbeTo.Core.ViewModels.Quotes;
using TalbeTo.Droid.CustomControls;
using CyveVia.Droid.Utils;
using CyveVia.Droid.Views;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System.Collections.Generic;

namespace TalbeTo.Droid.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "Quotes", LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    public class QuotesView : BaseActivity<QuotesViewModel>
    {
        protected override int LayoutResource => Resource.Layout.quotes_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            InitFields();
        }

        void InitFields()
        {
            TextView errorTextView = (TextView)FindViewById(Resource.Id.quotesErrorText);
            TextView noRecordsContinuePendingQuoteRequestTextView = (TextView)FindViewById(Resource.Id.quotesNoRecordsContinuePendingQuoteRequest);
            TextView noRecordsTitleTextView = (TextView)FindViewById(Resource.Id.quotesNoRecordsTitleText);
            TextView noRecordsNoPendingContinuePendingQuoteRequestTextView = (TextView)FindViewById(Resource.Id.quotesNoRecordsContinuePendingQuoteRequestNoPending);
            TextView noRecordsDescriptionTextView = (TextView)FindViewById(Resource.Id.quotesNoRecordsDescriptionText);
            TextView noRecordsRequestServicesTextView = (TextView)FindViewById(Resource.Id.quotesNoRecordsRequestServicesText);
            TextView titleTextView = (TextView)FindViewById(Resource.Id.quotesTitleText);

            // Headings and the error text get SemiBold, while descriptive no-records texts get
            // Regular.
            List<TextView> blockHeaderTextViews = new List<TextView> { errorTextView, noRecordsContinuePendingQuoteRequestTextView, noRecordsTitleTextView, titleTextView };
            List<TextView> blockLabelTextViews = new List<TextView> { noRecordsNoPendingContinuePendingQuoteRequestTextView, noRecordsDescriptionTextView, noRecordsRequestServicesTextView };

            SetFont(blockHeaderTextViews, ViewConstants.Fonts.SemiBold);
            SetFont(blockLabelTextViews, ViewConstants.Fonts.Regular);

            MvxRecyclerView mvxRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.quotesMainRecyclerView);
            // SwipeToRemoveQuoteHelper defines which swipes on a quote row are handled.
            ItemTouchHelper itemTouchHelper = new ItemTouchHelper(new SwipeToRemoveQuoteHelper());
            itemTouchHelper.AttachToRecyclerView(mvxRecyclerView);

            // Layout and paging setup is skipped if the layout has no view with this id.
            if (mvxRecyclerView != null)
            {
                // Tells RecyclerView that item changes do not alter its own size, so it can skip a
                // full re-layout.
                mvxRecyclerView.HasFixedSize = true;
                LinearLayoutManager layoutManager = new LinearLayoutManager(this);
                mvxRecyclerView.SetLayoutManager(layoutManager);
                // The lambdas read NextPageNotifier and Paging.FetchNextPageCommand on each call,
                // so a replaced notifier or paging object is picked up without re-registering.
                mvxRecyclerView.AddOnScrollFetchItemsListener(layoutManager,
                                                             () => ViewModel.NextPageNotifier,
                                                             () => ViewModel.Paging.FetchNextPageCommand);
            }
        }

        /// <summary>
        /// Same font helper as in the banking view: a missing font leaves every view unchanged, and
        /// otherwise each view gets the typeface with its own style.
        /// </summary>
        public void SetFont(List<TextView> textFields, ViewConstants.Fonts font)
        {
            AndroidResources.GetCustomFonts(Assets).TryGetValue(font, out var typeface);
            foreach (var view in textFields)
            {
                if (typeface != null)
                    view.SetTypeface(typeface, typeface.Style);
            }
        }
    }
}
