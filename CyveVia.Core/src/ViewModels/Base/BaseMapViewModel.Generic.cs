/*
 * Base for map screens that take and return address data. It holds the street address text, a
 * validation error text with a flag derived from it, and address and coordinate holders that
 * subclasses fill. Setting the error text also raises a change for the flag so that bound views
 * refresh it.
 */
using LanlaRia.Core.Models;
using MvvmCross.Commands;
using static CyveVia.Core.Resources.UiStrings;

namespace CyveVia.Core.ViewModels.Base
{
    public abstract class BaseMapViewModel<TParameter, TResult> : BaseViewModel<TParameter, TResult>, IMapViewModel
        where TParameter : AddressData
        where TResult : AddressData
    {
        /// <summary>
        /// Starts as the add_address resource string rather than empty.
        /// </summary>
        private string _streetAddress = add_address;
        private string _streetAddressError = string.Empty;

        protected BaseMapViewModel()
        {
            // Both holders are created here, so neither is null right after construction.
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
                // HasAddressError has no field and no setter, so its change must be raised here
                // whenever the error text changes.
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

        /// <summary>
        /// It is virtual and has a setter, so a subclass may override it or assign a command; it
        /// stays null until one does.
        /// </summary>
        public virtual IMvxAsyncCommand AfterUpdateCommand { get; set; }
    }
}
