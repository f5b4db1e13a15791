/*
 * Contract for a removable item with a snack message: RemoveItem and UndoRemoveItem toggle
 * removal, UpdateServer pushes changes, and UpdateToServer is a settable flag.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.UI;

namespace CyveVia.Core.Interfaces
{
    public interface IUndoableItem
    {
        string SnackMessage { get; }
        bool CanRemove { get; }
        bool UpdateToServer { get; set; }
        void RemoveItem();
        void UndoRemoveItem();
        void UpdateServer();
    }
}
