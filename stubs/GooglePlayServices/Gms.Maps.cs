// Stand-in for Google Maps and the place picker of Google Play services (not served here): plain; a map that keeps
// nothing to draw, a picker that picks an empty place.
using Android.App;
using Android.Content;
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public class GoogleMap : Java.Lang.Object
    {
        public UiSettings UiSettings { get; } = new UiSettings();

        public void Clear()
        {
        }

        public Marker AddMarker(MarkerOptions options)
        {
            return new Marker();
        }

        public void MoveCamera(CameraUpdate update)
        {
        }
    }

    public class UiSettings : Java.Lang.Object
    {
        public bool ZoomControlsEnabled { get; set; }
    }

    public class CameraUpdate : Java.Lang.Object
    {
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom)
        {
            return new CameraUpdate();
        }
    }

    public class GoogleMapOptions : Java.Lang.Object
    {
        public GoogleMapOptions InvokeCamera(CameraPosition camera)
        {
            return this;
        }

        public GoogleMapOptions InvokeMapType(int mapType)
        {
            return this;
        }

        public GoogleMapOptions InvokeZoomControlsEnabled(bool enabled)
        {
            return this;
        }

        public GoogleMapOptions InvokeCompassEnabled(bool enabled)
        {
            return this;
        }
    }

    public class SupportMapFragment : Android.Support.V4.App.Fragment
    {
        public static SupportMapFragment NewInstance(GoogleMapOptions options)
        {
            return new SupportMapFragment();
        }

        /// <summary>Hands the map over at once.</summary>
        public void GetMapAsync(IOnMapReadyCallback callback)
        {
            callback.OnMapReady(new GoogleMap());
        }
    }
}

namespace Android.Gms.Maps.Model
{
    public class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    public class CameraPosition : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public Builder Target(LatLng target)
            {
                return this;
            }

            public Builder Zoom(float zoom)
            {
                return this;
            }

            public CameraPosition Build()
            {
                return new CameraPosition();
            }
        }
    }

    public class Marker : Java.Lang.Object
    {
    }

    public class MarkerOptions : Java.Lang.Object
    {
        public MarkerOptions SetPosition(LatLng position)
        {
            return this;
        }

        public MarkerOptions SetIcon(BitmapDescriptor icon)
        {
            return this;
        }
    }

    public class BitmapDescriptor : Java.Lang.Object
    {
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromResource(int resourceId)
        {
            return new BitmapDescriptor();
        }
    }
}

namespace Android.Gms.Location.Places
{
    public interface IPlace
    {
        LatLng LatLng { get; }

        Java.Lang.ICharSequence AddressFormatted { get; }
    }
}

namespace Android.Gms.Location.Places.UI
{
    public class PlacePicker : Java.Lang.Object
    {
        public static Android.Gms.Location.Places.IPlace GetPlace(Context context, Intent intent)
        {
            return new Place();
        }

        public class IntentBuilder : Java.Lang.Object
        {
            public Intent Build(Activity activity)
            {
                return new Intent();
            }
        }

        private class Place : Java.Lang.Object, Android.Gms.Location.Places.IPlace
        {
            public LatLng LatLng { get; } = new LatLng(0, 0);

            public Java.Lang.ICharSequence AddressFormatted { get; } = new Java.Lang.String(string.Empty);
        }
    }
}
