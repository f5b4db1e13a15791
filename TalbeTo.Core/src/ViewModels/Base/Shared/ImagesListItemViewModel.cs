/*
 * Provides an image-list item shape and an abstract list view model. Initialize fills Items with
 * three fixed entries before calling the base initialization.
 */
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace TalbeTo.Core.ViewModels.Base.Shared
{
    public class ImagesListItemViewModel
    {
        public int Id { get; set; }
        public string ThumbnailUrl { get; set; }
        public string Url { get; set; }
        public string ErrorUrl { get; set; }
        public string LoadingUrl { get; set; }
        /// <summary>
        /// Items start read-only unless the creator sets this to false.
        /// </summary>
        public bool ReadOnly { get; set; } = true;
    }

    public abstract class ImagesListViewModel : MvxViewModel

    {
        private MvxObservableCollection<ImagesListItemViewModel> _items;
        public MvxObservableCollection<ImagesListItemViewModel> Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }

        
        private readonly IMvxNavigationService _navigationService;
        public ImagesListViewModel(
            IMvxNavigationService navigationService
            )
        {
            _navigationService = navigationService;
        }

        public override System.Threading.Tasks.Task Initialize()
        {
            // This local shadows the field; assigning through Items below goes through
            // SetProperty, so bound views are notified.
            var _items = new MvxObservableCollection<ImagesListItemViewModel>
            {
                new ImagesListItemViewModel
                {
                    Id = 2,
                    ThumbnailUrl = "https://dummyimage.com/200x200/000/fff&text=1",
                    Url = "https://dummyimage.com/200x200/000/fff&text=I1",
                    ErrorUrl = "",
                    LoadingUrl = ""
                },
                new ImagesListItemViewModel
                {
                    Id = 2,
                    ThumbnailUrl = "https://dummyimage.com/200x200/000/fff&text=2",
                    Url = "https://dummyimage.com/200x200/000/fff&text=I2",
                    ErrorUrl = "",
                    LoadingUrl = ""
                },
                new ImagesListItemViewModel
                {
                    Id = 2,
                    ThumbnailUrl = "https://dummyimage.com/200x200/000/fff&text=3",
                    Url = "https://dummyimage.com/200x200/000/fff&text=I3",
                    ErrorUrl = "",
                    LoadingUrl = ""
                }
            };

            Items = _items;
          
            return base.Initialize();

        }

    }
}
