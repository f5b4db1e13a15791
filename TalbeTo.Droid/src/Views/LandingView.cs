/*
 * Main tabbed screen with five tab positions. On a first creation it tells the view model to
 * render its child view models, registers itself for connection events and connects with the
 * cached user id and stored auth token. On every creation it wires tab handlers that swap active
 * and inactive icons and report the selected index to the view model. It also binds the view
 * model's SelectedTabIndex back to TabIndexChanged, so the view model can switch tabs too.
 * OnResume re-raises several property notifications. OnActivityResult turns a returned image into
 * JPEG bytes for HandleSelectedMedia.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using ralveza.Android.Views;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.ViewModels.Base;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using TabLayout = Android.Support.Design.Widget.TabLayout;

namespace TalbeTo.Droid.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "Default landing", LaunchMode = LaunchMode.SingleTask)]
    public class LandingView : BaseSideMenuActivity<LandingViewModel>, ISendBirdConnectionEventDelegate
    {
        /// <summary>
        /// Inactive icon for each tab position, indexed 0 to 4; the icon setup loops index this
        /// list by tab position, so there must be at least as many entries as tabs.
        /// </summary>
        private readonly List<int> _defaultIcons = new List<int> {
            Resource.Drawable.HomeInactive,
            Resource.Drawable.ClientsInactive,
            Resource.Drawable.ConnectInactive,
            Resource.Drawable.TasksInactive,
            Resource.Drawable.OptionsInactive
        };
        /// <summary>
        /// Once set, later calls to SetTabIcon or SetTabIcons do nothing, so the icon setup runs at
        /// most once for this activity instance.
        /// </summary>
        private bool _isTabLayoutRendered;
        private TabLayout _tabLayout;

        protected override int LayoutResource => Resource.Layout.landingview;

        /// <summary>
        /// Binding target for SelectedTabIndex: assigning an index selects that tab; an index with
        /// no tab makes GetTabAt return null and Select throw.
        /// </summary>
        public int TabIndexChanged
        {
            get { return 0; }
            set
            {
                // Tab selection touches views, so it runs on the UI thread. Selecting fires
                // TabSelected, which writes the same index back. For example, the view model sets
                // 3, tab 3 is selected, and the handler sets SelectedTabIndex to 3 and shows
                // TasksActive.
                RunOnUiThread(() =>
                              {
                                  var tab = _tabLayout.GetTabAt(value);
                                  tab.Select();
                              });
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The bundle is null only on a fresh start, not when Android recreates the activity
            // from saved state, so rendering, registration and connecting are not repeated on
            // recreation.
            if (bundle == null)
            {
                ViewModel.RenderViewModelsCommand.Execute();
                SendBirdViewSupport.Instance.AddConnectionEventHandler(this);
                var memoryCache = Mvx.IoCProvider.Resolve<IMemoryCacheService>();
                var secureStorageService = Mvx.IoCProvider.Resolve<ISecureStorageService>();
                // The user id comes from the memory cache and the token from secure storage, under
                // Keys.UserId and Keys.HkAuthToken.
                SendBirdViewSupport.Instance.LoginConnect(memoryCache.Get<string>(Keys.UserId), secureStorageService.GetValue(Keys.HkAuthToken));
            }

            _tabLayout = (TabLayout)FindViewById(Resource.Id.landingViewTabLayout);

            // Handlers are attached before the binding is applied, so a tab selection caused by
            // the bound index still updates icons and the view model.
            SetupTabEvents();

            var bindingSet = this.CreateBindingSet<LandingView, LandingViewModel>();
            bindingSet.Bind(this).For(v => v.TabIndexChanged).To(vm => vm.SelectedTabIndex);
            bindingSet.Apply();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Raises notifications by property name so bound views re-read these values on return
            // to the screen; the strings must match the view model's property names exactly.
            ViewModel.RaisePropertyChanged("TabTitle");
            ViewModel.RaisePropertyChanged("ImageFileName");
            ViewModel.RaisePropertyChanged("BadgeCounter");
            ViewModel.RaisePropertyChanged("NavBarRightActionCommand");
        }

        /// <summary>
        /// The first call blanks every tab's text, gives tab 0 HomeActive and every other tab its
        /// inactive icon from _defaultIcons, and tags each tab with its own index. With five tabs,
        /// for example, tab 3 gets TasksInactive and tag 3.
        /// </summary>
        public void SetTabIcon(int iconPosition, int icon)
        {
            if (!_isTabLayoutRendered)
            {
                int n = _tabLayout.TabCount;
                for (var i = 0; i < n; i++)
                {
                    if (i == 0)
                    {
                        _tabLayout.GetTabAt(0)
                                  .SetIcon(Resource.Drawable.HomeActive)
                                  .SetText("");
                    }
                    else
                    {
                        _tabLayout.GetTabAt(i)
                                  .SetIcon(_defaultIcons[i])
                                  .SetText("");
                    }

                    _tabLayout.GetTabAt(i)
                              .SetTag(i);
                }
            }

            _isTabLayoutRendered = true;
        }

        /// <summary>
        /// Same setup as SetTabIcon and shares the same flag, so whichever of the two runs first
        /// does the work.
        /// </summary>
        private void SetTabIcons()
        {
            if (!_isTabLayoutRendered)
            {
                int n = _tabLayout.TabCount;
                for (var i = 0; i < n; i++)
                {
                    if (i == 0)
                    {
                        _tabLayout.GetTabAt(0)
                                  .SetIcon(Resource.Drawable.HomeActive)
                                  .SetText("");
                    }
                    else
                    {
                        _tabLayout.GetTabAt(i)
                                  .SetIcon(_defaultIcons[i])
                                  .SetText("");
                    }

                    _tabLayout.GetTabAt(i)
                              .SetTag(i);
                }
            }

            _isTabLayoutRendered = true;
        }

        private void SetupTabEvents()
        {
            // Stores the new position in the view model and shows that tab's active icon.
            // Selecting position 1 also runs RefreshCustomerListCommand each time; positions
            // outside 0 to 4 keep their current icon.
            _tabLayout.TabSelected += (sender, e) =>
                                      {
                                          var tab = e.Tab;
                                          ViewModel.SelectedTabIndex = tab.Position;

                                          switch (tab.Position)
                                          {
                                              case 0:
                                                  tab.SetIcon(Resource.Drawable.HomeActive);
                                                  break;

                                              case 1:
                                                  ViewModel.RefreshCustomerListCommand.Execute();
                                                  tab.SetIcon(Resource.Drawable.ClientsActive);
                                                  break;

                                              case 2:
                                                  tab.SetIcon(Resource.Drawable.ConnectActive);
                                                  break;

                                              case 3:
                                                  tab.SetIcon(Resource.Drawable.TasksActive);
                                                  break;

                                              case 4:
                                                  tab.SetIcon(Resource.Drawable.OptionsActive);
                                                  break;
                                          }
                                      };

            // Mirror of the selection handler: the tab being left goes back to its inactive icon.
            _tabLayout.TabUnselected += (sender, e) =>
                                        {
                                            var tab = e.Tab;
                                            switch (tab.Position)
                                            {
                                                case 0:
                                                    tab.SetIcon(Resource.Drawable.HomeInactive);
                                                    break;

                                                case 1:
                                                    tab.SetIcon(Resource.Drawable.ClientsInactive);
                                                    break;

                                                case 2:
                                                    tab.SetIcon(Resource.Drawable.ConnectInactive);
                                                    break;

                                                case 3:
                                                    tab.SetIcon(Resource.Drawable.TasksInactive);
                                                    break;

                                                case 4:
                                                    tab.SetIcon(Resource.Drawable.OptionsInactive);
                                                    break;
                                            }
                                        };
        }

        /// <summary>
        /// Request code 2 reads a bitmap from the result extras under "data". Request code 3 loads
        /// a bitmap from the returned URI. Both are written as JPEG at quality 100 into the stream,
        /// and the bytes go to HandleSelectedMedia. Other codes and non-OK results do nothing.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            MemoryStream ms = new MemoryStream();
            Bitmap myBitmap = null;

            switch (requestCode)
            {
                case 2:
                    if (resultCode == Result.Ok)
                    {
                        var extras = data.Extras;
                        myBitmap = (Bitmap)extras.Get("data");
                        myBitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, ms);
                        HandleSelectedMedia(ms.ToArray());
                    }
                    break;

                case 3:
                    if (resultCode == Result.Ok)
                    {
                        Android.Net.Uri selectedImage = data.Data;
                        Android.Net.Uri uri = data.Data.NormalizeScheme();

                        BitmapFactory.Options options = new BitmapFactory.Options();
                        options.InPreferredConfig = Bitmap.Config.Argb8888;
                        Bitmap bm = Android.Provider.MediaStore.Images.Media.GetBitmap(ContentResolver, uri);
                        bm.Compress(Bitmap.CompressFormat.Jpeg, 100, ms);
                        HandleSelectedMedia(ms.ToArray());
                    }
                    break;
            }
        }

        public void HandleConnectionResult(string errorMessage = null)
        {

        }
    }
}
