// Stand-in for MvvmCross Android binding (not served here): the bindable list view and its adapter over an items source.
using System.Collections;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public class MvxListView : ListView
    {
        private MvxAdapter _adapter;

        public MvxListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _adapter = new MvxAdapter(context);
            base.Adapter = _adapter;
        }

        /// <summary>A new adapter takes over the items source of the one before.</summary>
        public new MvxAdapter Adapter
        {
            get { return _adapter; }
            set
            {
                value.ItemsSource ??= _adapter?.ItemsSource;
                _adapter = value;
                base.Adapter = value;
            }
        }

        public IEnumerable ItemsSource
        {
            get { return _adapter.ItemsSource; }
            set { _adapter.ItemsSource = value; }
        }
    }

    public class MvxAdapter : BaseAdapter
    {
        public MvxAdapter(Context context) : this(context, new MvxAndroidBindingContext(context))
        {
        }

        public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext)
        {
            BindingContext = bindingContext;
        }

        protected IMvxAndroidBindingContext BindingContext { get; }

        private IEnumerable _itemsSource;

        public IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            set
            {
                _itemsSource = value;
                NotifyDataSetChanged();
            }
        }

        public int ItemTemplateId { get; set; }

        public override int Count => ItemsSource?.Cast<object>().Count() ?? 0;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return convertView ?? BindingContext.BindingInflate(ItemTemplateId, parent);
        }
    }
}
