// Stand-in for MvvmCross's RecyclerView support (not served here): the bindable recycler view, its adapter over an
// items source, the view holder with its data context, and the item template selector.
using System;
using System.Collections;
using System.Linq;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.Droid.Support.V7.RecyclerView
{
    public class MvxRecyclerView : Android.Support.V7.Widget.RecyclerView
    {
        private MvxRecyclerAdapter _adapter;

        /// <summary>Made with an adapter of its own, which the code may replace.</summary>
        public MvxRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Adapter = new MvxRecyclerAdapter(new MvxAndroidBindingContext(context));
        }

        public MvxRecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public new MvxRecyclerAdapter Adapter
        {
            get { return _adapter; }
            set
            {
                _adapter = value;
                SetAdapter(value);
            }
        }

        public ICommand ItemClick { get; set; }
    }

    public class MvxRecyclerAdapter : Android.Support.V7.Widget.RecyclerView.Adapter
    {
        public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
        {
            BindingContext = bindingContext;
        }

        protected IMvxAndroidBindingContext BindingContext { get; }

        public IEnumerable ItemsSource { get; set; }

        public IMvxTemplateSelector ItemTemplateSelector { get; set; }

        public override int ItemCount => ItemsSource?.Cast<object>().Count() ?? 0;

        public virtual object GetItem(int viewPosition)
        {
            return ItemsSource?.Cast<object>().ElementAtOrDefault(GetItemsSourcePosition(viewPosition));
        }

        protected virtual int GetItemsSourcePosition(int viewPosition)
        {
            return viewPosition;
        }

        public override int GetItemViewType(int position)
        {
            return ItemTemplateSelector?.GetItemViewType(GetItem(position)) ?? 0;
        }

        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemBindingContext = new MvxAndroidBindingContext(parent?.Context);
            return new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, itemBindingContext), itemBindingContext);
        }

        protected virtual View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            return bindingContext.BindingInflate(ItemTemplateSelector?.GetItemLayoutId(viewType) ?? 0, parent);
        }

        public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
        {
            ((MvxRecyclerViewHolder)holder).DataContext = GetItem(position);
        }
    }

    public class MvxRecyclerViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, IMvxBindingContextOwner
    {
        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView)
        {
            BindingContext = context;
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get { return BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }
    }
}

namespace MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates
{
    public interface IMvxTemplateSelector
    {
        int ItemTemplateId { get; set; }

        int GetItemViewType(object forItemObject);

        int GetItemLayoutId(int fromViewType);
    }
}
