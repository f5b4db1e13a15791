using System;
using Android.App;
using Android.OS;
using Android.Widget;

namespace TalbeTo.Droid.CustomControls
{
    /// <summary>
    /// Time picker dialog that opens on the current time and reports the chosen time of day (on
    /// today's date).
    /// </summary>
    public class TimePickerFragment : DialogFragment, TimePickerDialog.IOnTimeSetListener
    {
        public static readonly string TAG = "X:" + typeof(TimePickerFragment).Name.ToUpper();

        private Action<DateTime> _timeSelectedHandler = delegate { };

        public static TimePickerFragment NewInstance(Action<DateTime> onTimeSelected)
        {
            return new TimePickerFragment { _timeSelectedHandler = onTimeSelected };
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var currently = DateTime.Now;
            return new TimePickerDialog(Activity, this, currently.Hour, currently.Minute, true);
        }

        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            _timeSelectedHandler(DateTime.Today.AddHours(hourOfDay).AddMinutes(minute));
        }
    }
}
