/*
 * Base activity that lets the user pick an address from a place picker screen and copies the
 * result into the view model. A tap on address_layout starts the picker under the IsNavigating
 * guard. OnActivityResult takes the picker's formatted address and coordinates, reverse-geocodes
 * them to fill the address parts, and sets an error text when no address is found. All other
 * request codes go to BaseMediaActivity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Java.Util;
using System;
using System.Net.Http;
using Android.Locations;
using Android.Graphics;
using Android.Media;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Util;
using CyveVia.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using LanlaRia.Core.Utils;
using Android.Gms.Location.Places.UI;
using Android.Gms.Common;
using Android.Gms.Location.Places;
using Android.Support.V7.Widget;
using LanlaRia.Core.Models;
using CyveVia.Droid.CustomControls;
using CyveVia.Core.ViewModels.Base;

namespace CyveVia.Droid.Views
{
    public class BaseMapActivity<TViewModel> : BaseMediaActivity<TViewModel> where TViewModel : MvvmCross.ViewModels.MvxViewModel, IMapViewModel, IBaseViewModel
    {
        /// <summary>
        /// The value 10 is outside the 1 to 9 codes used by BaseMediaActivity, so the results do
        /// not collide.
        /// </summary>
        private int PLACE_PICKER_REQUEST = 10;
        private LinearLayout addressLayout;

        /// <summary>
        /// The layout must contain address_layout, because InitBaseControls looks it up and
        /// subscribes to it without a null check.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.base_large_media_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.InitBaseControls();
        }

        private void InitBaseControls()
        {
            this.addressLayout = FindViewById<LinearLayout>(Resource.Id.address_layout);

            this.addressLayout.Click += AddressLayout_Click;
        }

        private void AddressLayout_Click(object sender, EventArgs e)
        {
            // A second tap while a navigation is in progress is ignored.
            if (this.ViewModel.IsNavigating)
            {
                return;
            }

            this.ViewModel.IsNavigating = true;

            try
            {
                // Only the two Play services exceptions are caught here, and they are only written
                // to the console.
                Intent intent = new PlacePicker.IntentBuilder().Build(this);
                this.StartActivityForResult(intent, PLACE_PICKER_REQUEST);
            }
            catch (GooglePlayServicesRepairableException exception)
            {
                Console.WriteLine(exception);
            }
            catch (GooglePlayServicesNotAvailableException exception)
            {
                Console.WriteLine(exception);
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Other results, including the base class's codes, are passed to the base class.
            if (requestCode == PLACE_PICKER_REQUEST)
            {
                // A cancelled picker or missing data only clears IsNavigating, and the address
                // stays unchanged.
                if (resultCode == Result.Ok && data != null)
                {
                    ViewModel.IsBusy = true;

                    IPlace place = PlacePicker.GetPlace(this, data);

                    var lat = place.LatLng.Latitude;
                    var lng = place.LatLng.Longitude;

                    // The picker's formatted address takes priority, and any earlier error text is
                    // cleared.
                    this.ViewModel.StreetAddress = place.AddressFormatted.ToString();
                    this.ViewModel.StreetAddressError = "";

                    Geocoder geocoder = new Geocoder(this);

                    try
                    {
                        // The maximum result count is 1, so at most one address is returned.
                        // Geocoder may throw, for example on network failure, and that leads to
                        // SetErrorAddress.
                        var addresses = geocoder.GetFromLocation(
                        lat,
                        lng, 1);

                        if ((addresses != null) && (addresses.Count > 0))
                        {
                            // The geocoder's first address line is used only when the picker gave
                            // no formatted address.
                            if (string.IsNullOrEmpty(this.ViewModel.StreetAddress))
                            {
                                this.ViewModel.StreetAddress = addresses[0].GetAddressLine(0);
                            }

                            this.ViewModel.UpdateAddress.City = addresses[0].Locality;
                            this.ViewModel.UpdateAddress.CountryName = addresses[0].CountryName;
                            // For example, a SubThoroughfare of "12" and a Thoroughfare of "Main
                            // St" give "12 Main St". If either part is null, only a space
                            // separates what remains.
                            this.ViewModel.UpdateAddress.Street = addresses[0].SubThoroughfare + " " + addresses[0].Thoroughfare;
                            this.ViewModel.UpdateAddress.State = addresses[0].AdminArea;
                            this.ViewModel.UpdateAddress.Zip = addresses[0].PostalCode;
                            // Coordinates come from the picker, not the geocoder, with each double
                            // converted to decimal.
                            this.ViewModel.ChosenCoordinates = new LocationData { Latitude = (decimal)place.LatLng.Latitude, Longitude = (decimal)place.LatLng.Longitude };

                            // The change is raised explicitly after the assignment, under the
                            // literal name "ChosenCoordinates".
                            this.ViewModel.RaisePropertyChanged("ChosenCoordinates");
                        }
                        else
                        {
                            SetErrorAddress();
                        }
                    }
                    catch (Exception ex)
                    {
                        SetErrorAddress();
                    }
                    finally
                    {
                        // This runs on success and on failure. IsBusy is cleared here only when no
                        // AfterUpdateCommand is set, and IsNavigating is cleared in every case.
                        if (this.ViewModel.AfterUpdateCommand != null)
                        {
                            this.ViewModel.AfterUpdateCommand.Execute();
                        }
                        else
                        {
                            this.ViewModel.IsBusy = false;
                        }

                        this.ViewModel.IsNavigating = false;
                    }
                }
                else
                {
                    this.ViewModel.IsNavigating = false;
                }
            }
            else
            {
                base.OnActivityResult(requestCode, resultCode, data);
            }
        }

        private void SetErrorAddress()
        {
            this.ViewModel.StreetAddress = string.Empty;
            // The address is blanked and the error text set, so the form shows a failed lookup
            // instead of a stale address.
            this.ViewModel.StreetAddressError = "Error! Could not locate address.";
        }
    }
}
