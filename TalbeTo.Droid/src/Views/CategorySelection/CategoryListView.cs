/*
 * Shows the category-selection list for CategoryListViewModel using
 * service_type_category_selection_list; OnCreate adds nothing beyond the base activity, so its
 * behaviour comes from the layout and base class.
 */
using Android.App;
using Android.OS;
using TalbeTo.Core.ViewModels.Base.Shared;
using CyveVia.Droid.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace TalbeTo.Droid.Views.CategorySelection
{
    [MvxActivityPresentation]
    [Activity(Label = "CategoryListView")]
    public class CategoryListView : BaseActivity<CategoryListViewModel>
    {
        protected override int LayoutResource => Resource.Layout.service_type_category_selection_list;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
    }
}
