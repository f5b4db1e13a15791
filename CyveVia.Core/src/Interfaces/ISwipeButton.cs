/*
 * Read-only permissions for chat, delete and complete actions, plus the user id they relate to.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.UI;

namespace CyveVia.Core.Interfaces
{
    public interface ISwipeButton
    {
        bool CanChat { get; }
        bool CanDelete { get; }
        bool CanComplete { get; }
        string UserId { get; }
    }
}
