// Stand-in for MvvmCross Android binding (not served here): the bindable spinner over an items source. Its SelectedItem
// is the item at the selected position; the binding takes a new selection (ItemSelected) back to the view model.
using System.Collections;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public class MvxSpinner : Spinner
    {
        public MvxSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Adapter = new MvxAdapter(context);
        }

        public IEnumerable ItemsSource
        {
            get { return ((MvxAdapter)Adapter).ItemsSource; }
            set { ((MvxAdapter)Adapter).ItemsSource = value; }
        }

        public object SelectedItem
        {
            get { return ItemsSource?.Cast<object>().ElementAtOrDefault(SelectedItemPosition); }
            set
            {
                var position = ItemsSource?.Cast<object>().ToList().IndexOf(value) ?? InvalidPosition;
                if (position != InvalidPosition)
                {
                    SetSelection(position);
                }
            }
        }
    }
}
