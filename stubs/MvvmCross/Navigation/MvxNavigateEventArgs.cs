// Stand-in for MvvmCross core (not served here): what a navigation event tells its listeners.
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation.EventArguments
{
    public interface IMvxNavigateEventArgs
    {
        IMvxViewModel ViewModel { get; }

        bool Cancel { get; set; }
    }

    public class MvxNavigateEventArgs : IMvxNavigateEventArgs
    {
        public MvxNavigateEventArgs(IMvxViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        public IMvxViewModel ViewModel { get; set; }

        public bool Cancel { get; set; }
    }
}
