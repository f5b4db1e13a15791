/*
 * Holds one nullable DateTime and shows it to bindings as several formatted strings. Each string
 * setter parses text back into Date. The Date setter raises changes for Date and DateFormatted,
 * and each string setter then raises its own. Formatting and parsing use the current culture. A
 * null Date makes every string getter return null.
 */
using MvvmCross.ViewModels;
using CyveVia.Core.ViewModels;
using System;
using System.Linq;

namespace CyveVia.Core.ViewModels.Base.Shared
{
    public class HkDateModel : MvxViewModel
    {
        /// <summary>
        /// The constructor always assigns Date, so this initial Now is replaced, even by null.
        /// </summary>
        private DateTime? _date = DateTime.Now;
        private string _dateFormatted;
        public DateTime? Date
        {
            get
            {
                return _date;
            }
            set
            {
                _date = value;
                if(_date != null)
                {
                    // SpecifyKind only relabels the Kind without converting the time, so a UTC
                    // 14:00 stays 14:00, now marked Local.
                    var dateLocal = DateTime.SpecifyKind(_date.Value, DateTimeKind.Local);
                    _date = dateLocal;
                }
                RaisePropertyChanged(() => Date);
                RaisePropertyChanged(() => DateFormatted);
            }
        }

        public string DateFormatted
        {
            // Uses a 24-hour clock with no leading zero on the hour, for example 9:07 or 21:07.
            get => Date?.ToString("MMM dd yyyy H:mm");
            set
            {
                _dateFormatted = value;
                // DateTime.Parse throws FormatException on text it cannot read, and Date is left
                // as it was.
                Date = DateTime.Parse(_dateFormatted);
                RaisePropertyChanged(() => Date);
                RaisePropertyChanged(() => DateFormatted);
            }
        }

        private string _monthAndDay;
        public string MonthAndDay
        {
            get => Date?.ToString("MM/dd");
            set
            {
                _monthAndDay = value;
                // Text like "03/05" has no year or time, so Parse supplies the current year and
                // midnight. The held time is lost.
                Date = DateTime.Parse(_monthAndDay);
                RaisePropertyChanged(() => Date);
                RaisePropertyChanged(() => MonthAndDay);
            }
        }

        private string _dayName;
        public string DayName
        {
            get => Date?.ToString("dddd");
            set
            {
                _dayName = value;
                // Setting the full name and the short name both go through DayOfHeldWeek.
                Date = DayOfHeldWeek(_dayName, "dddd");
                RaisePropertyChanged(() => Date);
                RaisePropertyChanged(() => DayName);
            }
        }

        private string _shortDayName;
        public string ShortDayName
        {
            get => Date?.ToString("ddd");
            set
            {
                _shortDayName = value;
                Date = DayOfHeldWeek(_shortDayName, "ddd");
                RaisePropertyChanged(() => Date);
                RaisePropertyChanged(() => ShortDayName);
            }
        }

        /// <summary>
        /// A day name holds no date, so it picks that day in the week (Sunday first) of the day
        /// already held, keeping the time; a name that is no day throws.
        /// </summary>
        private DateTime DayOfHeldWeek(string dayName, string format)
        {
            var held = Date ?? DateTime.Now;
            // Offsets 0 to 6 minus DayOfWeek give Sunday to Saturday of the held week. For a
            // Wednesday (3), "friday" matches offset 5, which is 2 days later. The comparison
            // ignores case.
            return Enumerable.Range(0, 7).Select(day => held.AddDays(day - (int)held.DayOfWeek)).First(day => day.ToString(format).Equals(dayName, StringComparison.CurrentCultureIgnoreCase));
        }

        private string _time;
        public string Time
        {
            get => Date?.ToString("h:mmtt");
            set
            {
                _time = value;
                // Time-only text parses onto the current date, so only its time of day is kept and
                // applied to the day already held.
                var parsedTime = DateTime.Parse(_time);
                // Holding a day at 08:00 and setting "9:30PM" gives that same day at 21:30. When
                // Date is null, it becomes today at the parsed time.
                Date = Date.HasValue ? Date.Value.Date + parsedTime.TimeOfDay : parsedTime;
                RaisePropertyChanged(() => Date);
                RaisePropertyChanged(() => Time);
            }
        }

        private string _fullDate;
        public string FullDate
        {
            // Setting this back only works where Parse reads this format in the current culture.
            get => Date?.ToString("dddd MM/dd/yyyy h:mmtt");
            set
            {
                _fullDate = value;
                Date = DateTime.Parse(_fullDate);
                RaisePropertyChanged(() => Date);
                RaisePropertyChanged(() => FullDate);
            }
        }

        /// <summary>
        /// A plain auto-property, so changing it raises no change.
        /// </summary>
        public bool IsViewMode { get; set; } = false; // false = editing

        public HkDateModel(DateTime? date)
        {
            // Passing the value through the setter keeps null as null and marks any other value as
            // Local.
            Date = date;
        }
    }
}
