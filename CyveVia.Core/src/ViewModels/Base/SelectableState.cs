/*
 * Adds a selection flag to BusyState. Setting IsSelected always raises a change, even when the
 * value is the same.
 */
namespace CyveVia.Core.ViewModels.Base
{
    public abstract class SelectableState : BusyState
    {
        protected bool _isSelected;

        public bool IsSelected
        {
            get => _isSelected;

            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }
    }
}
