/*
 * Empty abstract MvvmCross view model base with no added members.
 */
using MvvmCross.ViewModels;

namespace TalbeTo.Core.ViewModels.Base
{
    public abstract class SubViewModel : MvxViewModel
    {
        protected SubViewModel()
        {
        }
    }
}
