/*
 * Counterpart of the generic map base for screens that take no navigation parameter and return no
 * result. It keeps the same address text, the error text with its derived flag, and the address
 * and coordinate holders, and the error setter keeps that flag in step for bindings.
 */
using LanlaRia.Core.Models;
using CyveVia.Core.ViewModels.Base;
using MvvmCross.Commands;
using static CyveVia.Core.Resources.UiStrings;

namespace CyveVia.Core.ViewModels.Base
{
    public abstract class BaseMapViewModel : BaseViewModel, IMapViewModel
    {
        /// <summary>
        /// Starts as the LoadingDots resource string, unlike the generic base, which starts with
        /// add_address.
        /// </summary>
        private string _streetAddress = LoadingDots;
        private string _streetAddressError = string.Empty;

        protected BaseMapViewModel()
        {
            // Both holders exist from construction on, so bindings can read them before an address
            // is chosen.
            UpdateAddress = new AddressData();
            ChosenCoordinates = new LocationData();
        }

        /// <summary>
        /// Task address
        /// </summary>
        public string StreetAddress
        {
            get => _streetAddress;
            set
            {
                SetProperty(ref _streetAddress, value);
                RaisePropertyChanged(() => StreetAddress);
            }
        }
        /// <summary>
        /// Validator error
        /// </summary>
        public string StreetAddressError
        {
            get => _streetAddressError;
            set
            {
                SetProperty(ref _streetAddressError, value);
                RaisePropertyChanged(() => StreetAddressError);
                // The computed flag has no setter of its own, so without this line bound views
                // would not see the flag change.
                RaisePropertyChanged(() => HasAddressError);
            }
        }
        /// <summary>
        /// Address validator
        /// </summary>
        public bool HasAddressError => !string.IsNullOrEmpty(StreetAddressError);
        /// <summary>
        /// The new address of the task
        /// </summary>
        public AddressData UpdateAddress { get; set; }
        /// <summary>
        /// The coordinates where the user choose in the map(ios case)
        /// </summary>
        public LocationData ChosenCoordinates { get; set; }

        public virtual IMvxAsyncCommand AfterUpdateCommand { get; set; }
    }
}
