/*
 * Provides the shared left navigation drawer for activities whose view model derives from
 * BaseSideMenuViewModel. OnCreate rebuilds the drawer menu, styles its titles, loads the avatar
 * and the header. SetMenuItems must run before SetProfileTypeVisibility, because the latter
 * toggles the menu items the former stores. The premium-only items and the pro/freemium labels
 * follow ViewModel.IsPremium at creation and again each time the drawer opens. Menu taps close the
 * drawer and run the matching view model command. A picked avatar is shown at once and uploaded
 * through IGlobalService; an AvatarUpdateMessage then hides the progress bar and, on failure,
 * reloads the stored avatar.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Cross;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.ViewModels.Base;
using CyveVia.Core.Constants;
using CyveVia.Core.Messages;
using CyveVia.Droid.Utils;
using CyveVia.Droid.Views;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Plugin.Messenger;
using System.Threading.Tasks;
using System.IO;
using Android.Support.V7.Widget;
using System;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace TalbeTo.Droid.Views
{
    public abstract class BaseSideMenuActivity<TViewModel> : BaseMediaActivity<TViewModel>
        where TViewModel : BaseSideMenuViewModel
    {
        /// <summary>
        /// Protected so derived activities can reach the drawer's navigation view after
        /// base.OnCreate has run.
        /// </summary>
        protected NavigationView _navigationView;
        private MvxCachedImageView _avatarImageView;
        private Toolbar _toolbar;
        private ImageView _proBadge;
        private TextView _freemiumText;
        private TextView _premiumText;
        private ProgressBar progressBar;
        /// <summary>
        /// Assigned in SetMenuItems and null until then; SetProfileTypeVisibility uses it without a
        /// null check.
        /// </summary>
        private IMenuItem _bankingInfoItem;
        private IMenuItem _quotesItem;
        /// <summary>
        /// Holds the subscription made in RegisterAvatarUpdateMessageListener; keeping the token
        /// referenced keeps that messenger subscription alive, and each new registration replaces
        /// the stored token.
        /// </summary>
        private MvxSubscriptionToken _token;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _navigationView = (NavigationView)FindViewById(Resource.Id.navigation);
            // Clearing first means the drawer shows only the items from left_menu, with none added
            // twice.
            _navigationView.Menu.Clear();
            _navigationView.InflateMenu(Resource.Menu.left_menu);
            View headerView = _navigationView.GetHeaderView(0);

            _avatarImageView = (MvxCachedImageView)headerView.FindViewById(Resource.Id.image);
            // A null tint list stops the NavigationView from recolouring item icons, so they keep
            // their own drawable colours.
            _navigationView.ItemIconTintList = null;
            _navigationView.NavigationItemSelected += NavigationViewNavigationItemSelected;

            // SetMenuItems must come before SetProfileTypeVisibility below, which toggles the
            // banking and quotes items it assigns.
            SetMenuItems();
            RenderAvatarImage();
            SetTabIcon();

            // The drawer is passed only so the inflated layout gets matching layout params;
            // attachToRoot is false because the view is added to the header's image_sub_layout on
            // the next lines instead.
            LinearLayout linearLayout = (LinearLayout)LayoutInflater.Inflate(Resource.Layout.listview_header_left_menu,
                (LinearLayout)FindViewById(Resource.Id.drawer), false);

            RelativeLayout profileImageSub = (RelativeLayout)headerView.FindViewById(Resource.Id.image_sub_layout);
            profileImageSub.AddView(linearLayout);
            _proBadge = (ImageView)headerView.FindViewById(Resource.Id.probadge);
            _freemiumText = (TextView)headerView.FindViewById(Resource.Id.freemium_type);
            _premiumText = (TextView)headerView.FindViewById(Resource.Id.premium_type);

            AndroidViewUtils.SetTextViewFonts(headerView, ViewConstants.Fonts.Avenir_LT_Std_Medium, Resource.Id.freemium_type, Resource.Id.premium_type);

            progressBar = headerView.FindViewById<ProgressBar>(Resource.Id.progressbar);
            // Invisible rather than Gone keeps the bar's space in the header, so showing it during
            // an upload does not shift the layout.
            progressBar.Visibility = ViewStates.Invisible;

            SetProfileTypeVisibility();
            // Re-evaluating on every drawer open lets a premium change made elsewhere show up the
            // next time the menu is opened.
            DrawerToggle.DrawerOpened += DrawerToggle_DrawerOpened;
        }

        private void DrawerToggle_DrawerOpened(object sender, ActionBarDrawerEventArgs e)
        {
            SetProfileTypeVisibility();
        }

        private void SetProfileTypeVisibility()
        {
            // Both premium-only menu items track IsPremium. The header views below are
            // null-checked, but these items are not.
            _bankingInfoItem.SetVisible(ViewModel.IsPremium);
            _quotesItem.SetVisible(ViewModel.IsPremium);

            if ( _proBadge != null && _freemiumText != null && _premiumText != null)
            {
                if (ViewModel.IsPremium)
                {
                    _proBadge.Visibility = ViewStates.Visible;
                    _premiumText.Visibility = ViewStates.Visible;
                    _freemiumText.Visibility = ViewStates.Gone;
                }
                else
                {
                    _proBadge.Visibility = ViewStates.Gone;
                    _premiumText.Visibility = ViewStates.Gone;
                    _freemiumText.Visibility = ViewStates.Visible;
                }
            }
        }

        /// <summary>
        /// Replaces the toolbar's navigation icon with the hamburger drawable; it looks the toolbar
        /// up again on each call.
        /// </summary>
        public void SetTabIcon()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _toolbar.SetNavigationIcon(Resource.Drawable.hamburger_icon);

        }


        /// <summary>
        /// Every case except sign out closes the drawer before running its command; ids not listed
        /// here are ignored.
        /// </summary>
        public void NavigationViewNavigationItemSelected(object sender, NavigationView.NavigationItemSelectedEventArgs e)
        {
            switch (e.MenuItem.ItemId)
            {
                case (Resource.Id.close_menu):
                    DrawerLayout.CloseDrawers();
                    break;
                case (Resource.Id.left_menu_my_account):
                    DrawerLayout.CloseDrawers();
                    ViewModel.ShowMyAccountViewModelCommand.Execute();
                    break;
                case (Resource.Id.left_menu_my_plan):
                    DrawerLayout.CloseDrawers();
                    ViewModel.ShowMyPlanViewModelCommand.Execute();
                    break;
                case (Resource.Id.left_menu_list_of_service_pricing):
                    DrawerLayout.CloseDrawers();
                    ViewModel.ShowListOfServicesPricingViewModelCommand.Execute();
                    break;
                case (Resource.Id.left_menu_quotes):
                    DrawerLayout.CloseDrawers();
                    ViewModel.ShowQuotesViewModelCommand.Execute();
                    break;
                case (Resource.Id.left_menu_banking_info):
                    DrawerLayout.CloseDrawers();
                    ViewModel.ShowBankingInfoViewModelCommand.Execute();
                    break;
                case (Resource.Id.left_menu_terms_of_services):
                    DrawerLayout.CloseDrawers();
                    ViewModel.ShowTermsOfServiceViewModelCommand.Execute();
                    break;
                case (Resource.Id.left_menu_privacy_policy):
                    DrawerLayout.CloseDrawers();
                    ViewModel.ShowPrivacyPolicyViewModelCommand.Execute();
                    break;
                case (Resource.Id.left_menu_sign_out):
                    // Sign out runs without closing the drawer first.
                    ViewModel.SignOutCommand.Execute();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Back only closes an open start drawer. The base handler is not called, so when the
        /// drawer is closed the press has no effect here.
        /// </summary>
        public override void OnBackPressed()
        {
            if (DrawerLayout != null && DrawerLayout.IsDrawerOpen(GravityCompat.Start))
            {
                DrawerLayout.CloseDrawers();
            }
        }

        /// <summary>
        /// Shows the picked image as a circular avatar right away, then starts the upload and shows
        /// the progress bar. OnAvatarUpdateMessage later hides the bar and, if the upload failed,
        /// restores the stored avatar.
        /// </summary>
        public void HandleSelectedMedia(byte[] bytes)
        {
            // The loader lambda wraps the same byte array in a new MemoryStream each time
            // FFImageLoading asks for the stream.
            ImageService.Instance.LoadStream(ct => System.Threading.Tasks.Task.FromResult((Stream)new MemoryStream(bytes)))
                .Transform(new CircleTransformation())
                .LoadingPlaceholder(ConfigUtil.defaultBaseImgUrl, ImageSource.Filepath)
                .FadeAnimation(true, true, 5).Into(_avatarImageView);
            // The subscription is made before the upload starts, so the completion message cannot
            // arrive before anyone is listening.
            RegisterAvatarUpdateMessageListener();

            IGlobalService _globalService = Mvx.IoCProvider.Resolve<IGlobalService>();
            // The returned task is not awaited. Completion is reported only through the
            // AvatarUpdateMessage handled below.
            _globalService.PerformAvatarUploadAndUpdateAsync(null, bytes);

            progressBar.Visibility = ViewStates.Visible;
        }

        public void RegisterAvatarUpdateMessageListener()
        {
            IMvxMessenger messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            _token = messenger.Subscribe<AvatarUpdateMessage>(OnAvatarUpdateMessage);

        }

        /// <summary>
        /// Always hides the upload spinner. On failure it reloads ViewModel.AvatarUrl, replacing
        /// the local preview shown by HandleSelectedMedia; on success the preview stays.
        /// </summary>
        private void OnAvatarUpdateMessage(AvatarUpdateMessage avatarUpdateMessage)
        {
            progressBar.Visibility = ViewStates.Invisible;
            if (!avatarUpdateMessage.Success)
            {
                RenderAvatarImage();
            }

        }

        /// <summary>
        /// Loads the avatar from the view model's URL, cropped to a circle, with the bundled
        /// default image as the loading placeholder.
        /// </summary>
        private void RenderAvatarImage()
        {
            ImageService.Instance.LoadUrl(ViewModel.AvatarUrl.Url)
                .Transform(new CircleTransformation())
                .LoadingPlaceholder("user_avatar_default.png", ImageSource.ApplicationBundle)
                .FadeAnimation(true, true, 5).Into(_avatarImageView);

        }

        /// <summary>
        /// Applies the book typeface to every drawer item and the heavy typeface to the name in the
        /// header. It keeps the two premium-only items for later visibility toggling and also
        /// colours the sign-out title.
        /// </summary>
        private void SetMenuItems()
        {
            IMenu menu = _navigationView.Menu;

            // Returns null when the id is not in the inflated menu. Callers below use the banking,
            // quotes and sign-out results directly, so those ids must exist in left_menu.
            IMenuItem SetMenuItem(int itemId)
            {
                var item = menu.FindItem(itemId);
                if(item == null)
                {
                    return null;
                }
                // The span covers the whole title, from 0 to its length.
                var spannableString = new SpannableString(item.TitleFormatted);
                spannableString.SetSpan(new TypefaceSpan("Fonts/AvenirLTStd-Book"), 0, spannableString.Length(), 0);
                item.SetTitle(spannableString);
                return item;
            }
            View headerView = _navigationView.GetHeaderView(0);
            AndroidViewUtils.SetTextViewFonts(headerView, ViewConstants.Fonts.Avenir_LT_Std_Heavy, Resource.Id.fname_lname);
            
            _bankingInfoItem = SetMenuItem(Resource.Id.left_menu_banking_info);
            _quotesItem = SetMenuItem(Resource.Id.left_menu_quotes);
            SetMenuItem(Resource.Id.close_menu);
            SetMenuItem(Resource.Id.left_menu_terms_of_services);
            SetMenuItem(Resource.Id.left_menu_privacy_policy);
            SetMenuItem(Resource.Id.left_menu_my_account);
            SetMenuItem(Resource.Id.left_menu_my_plan);
            SetMenuItem(Resource.Id.left_menu_list_of_service_pricing);
            var signOutMenu = SetMenuItem(Resource.Id.left_menu_sign_out);

            _bankingInfoItem.SetVisible(ViewModel.IsPremium);
            _quotesItem.SetVisible(ViewModel.IsPremium);

            // Built from TitleFormatted, which already carries the typeface span set above, so the
            // sign-out title ends up with both the font and the colour.
            var signoutSpannableString = new SpannableString(signOutMenu.TitleFormatted);
            signoutSpannableString.SetSpan(new ForegroundColorSpan(new Color(ContextCompat.GetColor(this, Resource.Color.side_menu_signout_text_color))), 0, signoutSpannableString.Length(), 0);
            signOutMenu.SetTitle(signoutSpannableString);
        }

    }
}
