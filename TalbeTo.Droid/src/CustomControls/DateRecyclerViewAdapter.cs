/*
 * Makes each item's date text box open a date picker and then a time picker, and writes the
 * combined date and time back into that box. Item views still come from the base adapter's
 * inflation. The click handler chains two fragments, so the time picker opens only after a date is
 * chosen. Both fragments are shown through the fragment manager of the activity passed in as the
 * main context.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using TalbeTo.Core.ViewModels;
using TalbeTo.Droid.CustomControls;
using CyveVia.Core.Constants;
using CyveVia.Droid.CustomControls;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using static CyveVia.Core.Constants.ViewConstants;
using Activity = Android.App.Activity;

namespace TalbeTo.Droid.CustomControls
{
    public class DateRecyclerViewAdapter : CustomRecyclerViewAdapter
    {
        /// <summary>
        /// Must be an Activity, because inflation casts it to reach the fragment manager.
        /// </summary>
        Context _context;

        public DateRecyclerViewAdapter(Context maincontext, IMvxAndroidBindingContext context, int[] clickablePieceIds1, int[] clickablePieceIds2, CustomMvxRecyclerView CustomMvxRecyclerView, Dictionary<Fonts, int[]> fontDictionary = null) : base(context, clickablePieceIds1, clickablePieceIds2, CustomMvxRecyclerView, fontDictionary)
        {
            this._context = maincontext;
        }

        protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            inflatedView = base.InflateViewForHolder(parent, viewType, bindingContext);
            var fragmentManager = ((Activity)_context).FragmentManager;
            var _date = inflatedView.FindViewById<EditText>(Resource.Id.quote_overlay_date_txt);
            // The handler is attached on every inflation, so each item holder gets its own picker
            // chain tied to its own text box.
            _date.Click += (sender, e) =>
            {
                var datePicker = DatePickerFragment.NewInstance((date) =>
                {
                    var timePicker = TimePickerFragment.NewInstance((time) =>
                    {
                        // Adds only the time-of-day part of the picked time onto the picked date,
                        // then formats the result with a 24-hour hour that has no leading zero.
                        var dateTime = date.Add(time.TimeOfDay);
                        _date.Text = dateTime.ToString("MMM dd yyyy H:mm");
                    });
                    timePicker.Show(fragmentManager, TimePickerFragment.TAG);
                });
                datePicker.Show(fragmentManager, DatePickerFragment.TAG);
            };
            return inflatedView;
        }
    }
}
