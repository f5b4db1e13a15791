/*
 * Navigation-bar contract: read-only title, image file name and badge counter (a string), plus a
 * settable parent view model, right-side text and right-action command.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.UI;

namespace CyveVia.Core.ViewModels.Base
{
    public interface INavigationBarViewModel : IMvxViewModel
    {
        string TabTitle { get; }
        IMvxViewModel ParentViewModel { get; set; }
        IMvxAsyncCommand NavBarRightActionCommand { get; set; }
        string NavBarRightText { get; set; }
        string ImageFileName { get; }
        string BadgeCounter { get; }
    }
}
