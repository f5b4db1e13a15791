/*
 * Shows one customer's details with a map marker, a chat button, a button that opens the address
 * in Google Maps, and a swipeable list of partner locations. The view model's CustomerUpdated
 * property is bound to a setter that rebuilds the map. The first call creates the map fragment,
 * and the fragment hands the map back through OnMapReady. Later calls reuse that map to redraw the
 * marker and move the camera. The coordinates are kept in fields so that OnMapReady can place the
 * marker whenever the map arrives.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using TalbeTo.Core.ViewModels.Customers;
using CyveVia.Droid.Views;
using Android.Gms.Maps;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.Gms.Maps.Model;
using Android.Views;
using System;
using CyveVia.Core.Constants;
using static CyveVia.Core.Constants.ViewConstants;
using CyveVia.Droid.Utils;
using Android.Support.V7.Widget.Helper;
using TalbeTo.Droid.CustomControls;
using CyveVia.Droid.CustomControls;
using Android.Content;
using Android.Net;
using TalbeTo.Droid.Views.Task;
using ralveza.Android.Views;

namespace TalbeTo.Droid.Views.Customer
{
    [Activity(Label = "ViewCustomerView")]
    public class CustomerViewView : BaseActivity<CustomerViewViewModel>, IOnMapReadyCallback
	{
	    private ImageView _mapIcon;
        private ButtonSwipeRecyclerView _buttonSwipeRecyclerView;
        private ButtonSwipeRecyclerViewAdapter _buttonSwipeRecyclerViewAdapter;

		private SupportMapFragment _mapFragment;
		private GoogleMap _map;

		/// <summary>
		/// Last coordinates chosen by InitMapFragment. OnMapReady reads them, so they must be set
		/// before the asynchronous map callback runs.
		/// </summary>
		private double _latitude;
		private double _longitude;

		protected override int LayoutResource
		{
			get { return Resource.Layout.view_customer_view; }
		}

		protected override void OnCreate(Bundle savedInstanceState)
        {
            // The control setup runs after base.OnCreate so that the ViewModel and the layout's
            // views can be looked up.
            base.OnCreate(savedInstanceState);
            InitControls();
            InitFonts();

            ChatInit();
        }

        private void ChatInit()
        {
            var chatButton = FindViewById<ImageView>(Resource.Id.view_customer_chat);

            chatButton.Click += (e, f) =>
            {
                // With no consumer user id the click does nothing, so no chat is opened.
                if (!String.IsNullOrEmpty(ViewModel.CustomerData.ConsumerUserId))
                {
                    SendBirdViewSupport.Instance.StartNewChat(ViewModel.CustomerData.ConsumerUserId);
                }
            };
        }

        private void InitControls()
        {
            _mapIcon = FindViewById<ImageView>(Resource.Id.map_icon);
            _mapIcon.Click += (e, f) => NavigateToMapApp(); 

            _buttonSwipeRecyclerView = FindViewById<ButtonSwipeRecyclerView>(Resource.Id.partner_locations_layout);

            var recyclerView = FindViewById<MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerView>(Resource.Id.customer_view_recycler_view);
            // Swipe handling goes on the customer recycler view, which is a different list from
            // the partner locations one below.
            var callback = new SwipeToRemoveInvoiceHelper();
            ItemTouchHelper itemTouchHelper = new ItemTouchHelper(callback);
            itemTouchHelper.AttachToRecyclerView(recyclerView);

            var set = this.CreateBindingSet<CustomerViewView, CustomerViewViewModel>();
            set.Bind(this).For(v => v.CustomerUpdated).To((CustomerViewViewModel vm) => vm.CustomerUpdated);
            // Applying the set pushes the current value straight away, so the map is first built
            // here and rebuilt on each later change.
            set.Apply();

            var crmIcon = FindViewById<ImageView>(Resource.Id.customer_view_crm_job);
            // Checked once at creation. A later change to IsRegisteredUser does not show or hide
            // the icon.
            crmIcon.Visibility = (ViewModel.IsRegisteredUser ? ViewStates.Visible : ViewStates.Gone);

            // Each array holds one id: the row layout, the name, address and button views. The
            // last argument is the swipe button id inside the row.
            _buttonSwipeRecyclerViewAdapter = new ButtonSwipeRecyclerViewAdapter((IMvxAndroidBindingContext)BindingContext,
                new int[] { Resource.Layout.row_partner_location },
                new int[] { Resource.Id.row_partner_location_name },
                new int[] { Resource.Id.row_partner_location_address },
                new int[] { Resource.Id.row_partner_location_button },
                _buttonSwipeRecyclerView, null, Resource.Id.swipe_button);
            _buttonSwipeRecyclerView.Adapter = _buttonSwipeRecyclerViewAdapter;
        }

        public bool CustomerUpdated
        {
            // The getter always returns false. The setter ignores the value, so every value the
            // binding pushes, true or false, triggers a map refresh.
            get { return false; }
            set { InitMapFragment(); }
        }

        public void NavigateToMapApp()
        {
            // The address parts are joined with ", ", for example "12 Main St, Springfield, IL,
            // 62701". A null part becomes an empty segment between commas.
            var mapLocation = ViewModel.CustomerData.Address.Street + ", " + 
                              ViewModel.CustomerData.Address.City + ", " +
                              ViewModel.CustomerData.Address.State + ", " +
                              ViewModel.CustomerData.Address.Zip;

            // The address is URI-encoded so that spaces and commas survive inside the geo query
            // string.
            var uri = Android.Net.Uri.Parse($"geo:0,0?q={Android.Net.Uri.Encode(mapLocation)}");
            var intent = new Intent(Intent.ActionView, uri);
            // Restricting the intent to this package sends it straight to Google Maps rather than
            // to a chooser.
            intent.SetPackage("com.google.android.apps.maps");
            StartActivity(intent);
        }

        private void InitFonts()
        {
            SetMessageFonts(Fonts.Fontawesome, new int[] {});
            SetMessageFonts(Fonts.Futura, new[] { 
                  Resource.Id.customer_view_partner_label, 
                  Resource.Id.customer_view_license_number, 
                  Resource.Id.customer_view_address, 
                  Resource.Id.customer_view_partner_locations_label, 
                  Resource.Id.customer_view_requests_label, 
                  Resource.Id.customer_view_created_by 
            });
            SetMessageFonts(Fonts.Robotolight,
                new[] { Resource.Id.customer_view_customer_name, 
                        Resource.Id.customer_view_customer_email, 
                        Resource.Id.customer_view_customer_number
                });

        }

		private void InitMapFragment()
		{
			float zoom = 0;

			// A customer with location data is centred on their coordinates at the low zoom.
			// Otherwise the default coordinates are used with the high zoom.
			if (ViewModel.CustomerData.LocationData != null)
			{
				_latitude = (double)ViewModel.CustomerData.LocationData.Latitude;
				_longitude = (double)ViewModel.CustomerData.LocationData.Longitude;
				zoom = (float)ViewModel.AndroidLowMapZoom;
			}
			else
			{
				_latitude = ViewModel.DefaultLatitude;
				_longitude = ViewModel.DefaultLongitude;
				zoom = (float)ViewModel.AndroidHighMapZoom;
			}

			CameraPosition cameraPosition = new CameraPosition.Builder()
											  .Target(new LatLng(_latitude, _longitude))
											  .Zoom(zoom)
											  .Build();

			// These options only take effect when the fragment is first created below.
			var options = new GoogleMapOptions()
				.InvokeCamera(cameraPosition)
				.InvokeMapType(1)
				.InvokeZoomControlsEnabled(true)
				.InvokeCompassEnabled(true);

			// The fragment is created only once; later updates reuse the map from OnMapReady. Until
			// GetMapAsync has delivered _map, the pending OnMapReady places the marker instead.
			if (_mapFragment != null && _map != null)
			{
				// Clearing first keeps just one marker on the map after repeated updates.
				_map.Clear();
				var mapPoint = _map.AddMarker(new MarkerOptions().SetPosition(new LatLng(_latitude, _longitude))
										   .SetIcon(BitmapDescriptorFactory.FromResource(CyveVia.Droid.Resource.Drawable.marker_icon)));
				// The camera jumps to the same point and zoom that the new marker uses.
				_map.MoveCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(_latitude, _longitude), zoom));
			}
			else if (_mapFragment == null)
			{
				_mapFragment = SupportMapFragment.NewInstance(options);
				_mapFragment.GetMapAsync(this);

				var fragTx = SupportFragmentManager.BeginTransaction();
				fragTx.Add(Resource.Id.customer_view_map_layout, _mapFragment, "map");
				fragTx.Commit();
			}
		}

		public void OnMapReady(GoogleMap googleMap)
		{
			_map = googleMap;
			_map.Clear();
			// This runs after the map is ready and overrides the zoom-control setting given in
			// GoogleMapOptions.
			_map.UiSettings.ZoomControlsEnabled = false;

			var mapPoint = _map.AddMarker(new MarkerOptions().SetPosition(new LatLng(_latitude, _longitude))
												 .SetIcon(BitmapDescriptorFactory.FromResource(CyveVia.Droid.Resource.Drawable.marker_icon)));
		}
	}
}
