/*
 * Map view-model contract holding an address, chosen coordinates, street text and its error text,
 * a read-only error flag and a settable post-update command.
 */
using MvvmCross.Commands;
using LanlaRia.Core.Models;

namespace CyveVia.Core.ViewModels.Base
{
    public interface IMapViewModel
    {
        AddressData UpdateAddress { get; set; }
        LocationData ChosenCoordinates { get; set; }
        string StreetAddress { get; set; }
        string StreetAddressError { get; set; }
        bool HasAddressError { get; }
        IMvxAsyncCommand AfterUpdateCommand { get; set; }
    }
}
