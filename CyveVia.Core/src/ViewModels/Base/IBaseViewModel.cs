/*
 * Base view-model contract: settable busy and navigating flags with busy text, a read-only
 * hide-keyboard flag, and an asynchronous Close.
 */
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.UI;

namespace CyveVia.Core.ViewModels.Base
{
    public interface IBaseViewModel 
    {
        bool IsBusy { get; set; }
        bool IsNavigating { get; set; }
        string IsBusyText { get; set; }
        bool NotifyHideKeyboard { get; }
        Task Close();
    }
}
