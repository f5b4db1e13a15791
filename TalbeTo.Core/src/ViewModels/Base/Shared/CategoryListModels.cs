/*
 * Lets the user pick categories from a full list and returns the choice. Prepare receives all
 * categories plus the current selection and builds one toggle item per category. Toggling flips an
 * item in place. Done gathers the selected ids and closes with them as the result, while Close
 * closes without one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Professional;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace TalbeTo.Core.ViewModels.Base.Shared
{
    public class CategoryListModel 
    {

        public List<Category> AllCategories { get; set; }
        public List<CategoryData> SelectedCategories { get; set; }
    }

    public class CategoryListViewModel : BaseViewModel<CategoryListModel, CategoryListModel>
    {
        public readonly IMvxNavigationService _navigationService;

        private List<CategoryItem> _categories;

        private CategoryListModel originalCategoryList = new CategoryListModel();

        public ICommand CloseCommand { get; private set; }

        public IMvxCommand<CategoryItem> SelectCategoryCommand { get; }

        public ICommand DoneCommand { get; }

        public CategoryListViewModel(IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;

            CloseCommand = new MvxCommand(DoClose);
            DoneCommand = new MvxAsyncCommand(DoDone);
            SelectCategoryCommand = new MvxCommand<CategoryItem>(DoSelectCategory);
            
        }

        private void DoClose()
        {
            _navigationService.Close(this);
        }

        private async Task DoDone()
        {
            // Selection order follows AllCategories order, not the order in which the user tapped
            // items.
            IEnumerable<CategoryItem> selectedCategories = Categories.Where(x => x.IsSelected);
            List<CategoryData> categoryList = new List<CategoryData>() { };
            foreach (CategoryItem result in selectedCategories)
            {
                CategoryData newCategoryData = new CategoryData() { CategoryId = result.Category.CategoryId };
                categoryList.Add(newCategoryData);
            }

            // The result is the object received in Prepare, with only SelectedCategories replaced;
            // AllCategories passes back unchanged.
            originalCategoryList.SelectedCategories = categoryList;


            await _navigationService.Close(this, originalCategoryList);
        }

        private void DoSelectCategory(CategoryItem item)
        {
            item.IsSelected = !item.IsSelected;
            // The list reference does not change when an item flips, so the change is raised by
            // hand to refresh the bound view.
            RaisePropertyChanged(() => Categories);
        }

        public override void Prepare(CategoryListModel parameter)
        {
            // AllCategories and SelectedCategories must both be non-null, or the loop below
            // throws.
            originalCategoryList = parameter;
            var items = new List<CategoryItem>() { };

            foreach (var category in parameter.AllCategories)
            {
                // Selection is matched by CategoryId. For example, AllCategories with ids 1, 2, 3
                // and a selection with id 2 gives items not selected, selected, not selected.
                var isSelected = parameter.SelectedCategories.Exists(item => item.CategoryId == category.CategoryId);
                items.Add(new CategoryItem(category, isSelected));
            }

            Categories = items;
            RaisePropertyChanged(() => Categories);
        }

        public List<CategoryItem> Categories
        {
            get => _categories;
            set
            {
                SetProperty(ref _categories, value);
                RaisePropertyChanged(() => Categories);
            }
        }

    }
}
