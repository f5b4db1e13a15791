using MvvmCross.ViewModels;

namespace jalretor.Core.ViewModels
{
    /// <summary>The camera/gallery picker sheet; its view does the work.</summary>
    public class BottomSheetViewModel : MvxViewModel
    {
    }
}
