/*
 * Adds an IsBusy flag with change notification to an undoable item. The remove, undo-remove and
 * server-update commands go straight to the UndoableItem base, and this class adds only the flag
 * and its PropertyChanged event.
 */
using System.ComponentModel;
using CyveVia.Core.Interfaces;
using MvvmCross.Commands;

namespace CyveVia.Core.ViewModels.Base
{
    public abstract class UndoableItemWithBusyState<T> : UndoableItem<T>, INotifyPropertyChanged where T : class
    {
        protected bool _isBusy;

        protected UndoableItemWithBusyState(MvxAsyncCommand<T> removeItemCommand, MvxAsyncCommand<T> undoRemoveItemCommand, MvxAsyncCommand<T> updateServerCommand) : base(removeItemCommand, undoRemoveItemCommand, updateServerCommand)
        {
        }
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                // Raises the event by string name, and does so on every set, even when the value
                // is unchanged.
                RaisePropertyChanged("IsBusy");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged(string propertyName)
        {
            // Does nothing when there are no subscribers.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
