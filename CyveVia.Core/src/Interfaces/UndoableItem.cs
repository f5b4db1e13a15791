/*
 * Base for list items that can be removed and restored. The subclass decides CanRemove, and the
 * owner supplies three async commands at construction. RemoveItem, UndoRemoveItem and UpdateServer
 * each run their command with this item as the parameter.
 */
using MvvmCross.Commands;

namespace CyveVia.Core.Interfaces
{
    public abstract class UndoableItem<T>  : IUndoableItem where T : class
    {
        public abstract bool CanRemove { get; }

        public MvxAsyncCommand<T> RemoveItemCommand { get; }
        public MvxAsyncCommand<T> UndoRemoveItemCommand { get; }
        public MvxAsyncCommand<T> UpdateServerCommand { get; }
        public string SnackMessage { get; }
        public bool UpdateToServer { get; set; } = false;

        protected UndoableItem(MvxAsyncCommand<T> removeItemCommand, MvxAsyncCommand<T> undoRemoveItemCommand, MvxAsyncCommand<T> updateServerCommand)
        {
            UndoRemoveItemCommand = undoRemoveItemCommand;
            UpdateServerCommand = updateServerCommand;
            RemoveItemCommand = removeItemCommand;
        }

        public void RemoveItem()
        {
            // A null command makes the call a no-op; this holds for all three methods.
            RemoveItemCommand?.Execute(this);
        }

        public void UndoRemoveItem()
        {
            UndoRemoveItemCommand?.Execute(this);
        }

        public void UpdateServer()
        {
            UpdateServerCommand?.Execute(this);
        }
    }
}
