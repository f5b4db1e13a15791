/*
 * Two undo contracts. The generic one takes the item and returns Tasks.
 */
using System.Threading.Tasks;

namespace TalbeTo.Core.ViewModels.Interfaces
{
    public interface IUndoActionInterface<T>
    {
        Task RemoveItem(T item);
        Task UndoRemoveItem(T item);
        Task UpdateServer(T item);
    }

    /// <summary>
    /// Acts on itself synchronously; exposes an UpdateToServer flag and a read-only SnackMessage.
    /// </summary>
    public interface IUndoActionModelInterface
    {
        bool UpdateToServer { get; set; }

        string SnackMessage { get; }

        void RemoveItem();

        void UndoRemoveItem();

        void UpdateServer();
    }
}
