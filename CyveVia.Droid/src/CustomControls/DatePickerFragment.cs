/*
 * A dialog fragment that opens a date picker on today's date. It hands the chosen date, as a local
 * DateTime at midnight, to the callback passed to NewInstance.
 */
using System;
using Android.App;
using Android.OS;
using Android.Util;
using Java.Lang;
using Debug = System.Diagnostics.Debug;

namespace CyveVia.Droid.CustomControls
{
    public class DatePickerFragment : DialogFragment
        , DatePickerDialog.IOnDateSetListener
    {
        public static readonly string TAG = "X:" + typeof(DatePickerFragment).Name.ToUpper();

        /// <summary>
        /// Starts as a no-op delegate so that a fragment created without NewInstance can still
        /// handle OnDateSet.
        /// </summary>
        private Action<DateTime> _dateSelectedHandler = delegate { };

        public static DatePickerFragment NewInstance(Action<DateTime> onDateSelected)
        {
            DatePickerFragment frag = new DatePickerFragment();
            frag._dateSelectedHandler = onDateSelected;
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var currently = DateTime.Now;
            // Android months count from 0, so March (Month 3) is passed as 2.
            DatePickerDialog dialog = new DatePickerDialog(Activity, this, currently.Year, currently.Month - 1, currently.Day);

            return dialog;
        }

        public void OnDateSet(Android.Widget.DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Adds the month offset back, so 2 becomes March.
            DateTime selectedDate = DateTime.SpecifyKind(new DateTime(year, monthOfYear + 1, dayOfMonth), DateTimeKind.Local);
            Log.Debug(TAG, selectedDate.ToLongDateString());
            _dateSelectedHandler(selectedDate);
        }
    }
}
