/*
 * Pairs a Category with a bindable selection flag for list items. Setting IsSelected notifies
 * bindings, and the constructor sets both values from its arguments.
 */
using LanlaRia.Core.Models;
using MvvmCross.ViewModels;

namespace TalbeTo.Core.ViewModels
{
    public class CategoryItem : MvxViewModel
    {
        private bool _isSelected;
        
        public Category Category { get; set; }

        public bool IsSelected
        {
            get
            {
                return _isSelected; 
            }
            set
            {
                SetProperty(ref _isSelected, value);
                RaisePropertyChanged(() => IsSelected);
            }
        }

        public CategoryItem(Category _category, bool isSelected)
        {
            Category = _category;
            IsSelected = isSelected;
        }
    }
}
