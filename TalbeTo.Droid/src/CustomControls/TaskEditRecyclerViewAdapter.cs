using System;
using Android.Views;
using LanlaRia.Core.Models;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CyveVia.Droid.CustomControls
{
    /// <summary>
    /// The media of a task being edited: tapping a row asks to view its media, tapping the row's
    /// delete icon to remove it.
    /// </summary>
    public class TaskEditRecyclerViewAdapter : MvxRecyclerAdapter
    {
        public TaskEditRecyclerViewAdapter(IMvxAndroidBindingContext context, MvxRecyclerView recyclerView) : base(context)
        {
        }

        public event EventHandler<MediaData> OnViewItem;

        public event EventHandler<MediaData> OnDeleteItem;

        protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            var view = base.InflateViewForHolder(parent, viewType, bindingContext);
            view.Click += (sender, e) => OnViewItem?.Invoke(this, (MediaData)bindingContext.DataContext);
            view.FindViewById<View>(TalbeTo.Droid.Resource.Id.deleteTaskMediaIcon).Click +=
                (sender, e) => OnDeleteItem?.Invoke(this, (MediaData)bindingContext.DataContext);
            return view;
        }
    }
}
