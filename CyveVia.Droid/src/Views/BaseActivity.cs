/*
 * Base activity for view-model-driven screens, locked to sensor portrait. OnCreate binds a
 * keyboard-hiding hook to the view model and inflates the subclass layout. It also flags narrow
 * screens and wires a drawer toggle when the layout has both a toolbar and a drawer. Touch, back
 * and drawer events are routed to hide the keyboard or close the view model. It also reads file
 * paths behind content URIs for media subclasses.
 */
using System.Linq;

using Android.App;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using LanlaRia.Core;
using LanlaRia.Core.Models;
using CyveVia.Core;
using CyveVia.Core.Constants;
using CyveVia.Core.Interfaces;
using CyveVia.Core.ViewModels.Base;
using CyveVia.Droid.Services;
using CyveVia.Droid.Utils;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using ViewConstants = CyveVia.Core.Constants.ViewConstants;

namespace CyveVia.Droid.Views
{
    public abstract class BaseActivity<TViewModel> : MvxAppCompatActivity<TViewModel>, IPhoneMetrics
        where TViewModel : class, IMvxViewModel, IBaseViewModel
    {
        private Toolbar _toolbar;

        public MvxActionBarDrawerToggle DrawerToggle;

        protected abstract int LayoutResource { get; }
        protected DrawerLayout DrawerLayout { get; set; }
        public bool IsSmallPhone { get; private set; }

        /// <summary>
        /// Binding target only: the getter always returns false, and any assignment, true or false,
        /// hides the keyboard. This lets the view model trigger the action through
        /// NotifyHideKeyboard.
        /// </summary>
        public bool HideKeyboardFromViewModel
        {
            get { return false; }
            set { HideSoftKeyboard(); }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            RequestedOrientation = ScreenOrientation.SensorPortrait;

            // The binding is applied before the layout is set; it touches only this property, not
            // any view in the layout.
            this.CreateBinding().For(v => v.HideKeyboardFromViewModel).To<TViewModel>(vm => vm.NotifyHideKeyboard).Apply();

            SetContentView(LayoutResource);

            var displayMetrics = Resources.DisplayMetrics;
            var dpWidth = AndroidViewUtils.ConvertPixelsToDp(displayMetrics, displayMetrics.WidthPixels);
            // Widths under 360 dp count as small; exactly 360 dp does not.
            IsSmallPhone = dpWidth < 360;
                
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            DrawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);

            Window.SetSoftInputMode(Android.Views.SoftInput.AdjustResize);

            // Layouts without a toolbar or a drawer get no action bar setup, and DrawerToggle
            // stays null. OnPostCreate therefore uses a null-conditional call.
            if (_toolbar != null && DrawerLayout != null)
            {
                SetSupportActionBar(_toolbar);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                DrawerToggle = new MvxActionBarDrawerToggle(this, DrawerLayout, _toolbar, Resource.String.drawer_open, Resource.String.drawer_close);
                // Opening the drawer drops the keyboard so it does not cover the drawer contents.
                DrawerToggle.DrawerOpened += (sender, e) => HideSoftKeyboard();
                DrawerLayout.AddDrawerListener(DrawerToggle);
            }

            SetMessageFonts(ViewConstants.Fonts.BOLD,
                Resource.Id.busy_text);
        }

        /// <summary>
        /// Base is not called: back presses are handed entirely to the view model, which decides
        /// how the screen closes.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.Close();
        }

        public virtual void HideSoftKeyboard()
        {
            // With no focused view there is no window token to hide the keyboard from.
            if (CurrentFocus == null)
            {
                return;
            }
            var inputMethodManager = (Android.Views.InputMethods.InputMethodManager)GetSystemService(InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, 0);
        }

        /// <summary>
        /// On a touch-down outside the focused text field, the field loses focus and the keyboard
        /// is hidden. The event is still dispatched normally in every case.
        /// </summary>
        public override bool DispatchTouchEvent(Android.Views.MotionEvent ev)
        {
            if (ev.Action == Android.Views.MotionEventActions.Down)
            {
                Android.Views.View view = CurrentFocus;
                // Only a view whose runtime type is exactly EditText qualifies; subclasses of
                // EditText fall through untouched.
                if (view == null || view.GetType() != typeof(Android.Widget.EditText))
                {
                    return base.DispatchTouchEvent(ev);
                }
                Android.Graphics.Rect outRect = new Android.Graphics.Rect();
                view.GetGlobalVisibleRect(outRect);
                if (!outRect.Contains((int)ev.GetX(), (int)ev.GetY()))
                {
                    view.ClearFocus();
                    var inputMethodManager = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
                    inputMethodManager.HideSoftInputFromWindow(view.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.NotAlways);
                }
            }
            return base.DispatchTouchEvent(ev);            
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);
            // Aligns the drawer indicator with the drawer's restored open or closed state; skipped
            // when no toggle was created.
            DrawerToggle?.SyncState();
        }

        protected void SetMessageFonts(ViewConstants.Fonts fontType, params int[] messages)
        {
            // If the font is not available nothing changes; view ids not present in the layout are
            // skipped one by one.
            AndroidResources.GetCustomFonts(Assets).TryGetValue(fontType, out Android.Graphics.Typeface font);
            if (font == null)
            {
                return;
            }

            foreach (var messageId in messages)
            {
                var message = FindViewById<Android.Widget.TextView>(messageId);

                if (message != null)
                {
                    message.Typeface = font;
                }
            }
        }

        /// <summary>
        /// Returns the "_data" column of the first row the content resolver yields for the URI,
        /// which for MediaStore entries holds the file path.
        /// </summary>
        public string GetImagePathFromURI(Android.Net.Uri contentUri)
        {
            var cursor = ContentResolver.Query(contentUri, new string[] { "_data" }, null, null, null);
            int column_index = cursor.GetColumnIndexOrThrow("_data");
            cursor.MoveToFirst();
            return cursor.GetString(column_index);
        }

        /// <summary>
        /// Same query as GetImagePathFromURI; Uri here resolves to Android.Net.Uri through the
        /// using directive.
        /// </summary>
        public string GetVideoPathFromURI(Uri contentUri)
        {
            var cursor = ContentResolver.Query(contentUri, new string[] { "_data" }, null, null, null);
            int column_index = cursor.GetColumnIndexOrThrow("_data");
            cursor.MoveToFirst();
            return cursor.GetString(column_index);
        }
    }
}
