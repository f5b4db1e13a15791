/*
 * An image-list view model for task media that adds no behaviour of its own to
 * ImagesListViewModel; it only passes the navigation service to its base.
 */
using TalbeTo.Core.ViewModels.Base.Shared;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace TalbeTo.Core.ViewModels.Tasks
{
    public class TaskMediaSubViewModel : ImagesListViewModel
    {
        public TaskMediaSubViewModel(IMvxNavigationService navigationService) : base(navigationService)
        {
        }
    }
}
