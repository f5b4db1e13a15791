/*
 * Sets up the change-password screen. After the base activity is created, it finds the current and
 * new password fields, gives them hint text from the view model and the SofiaPro typeface, and
 * binds the progress bar's visibility to IsBusy. A touch handler hides the soft keyboard when a
 * press begins and forwards the press as a click.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using FFImageLoading;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.ChangePassword;
using CyveVia.Droid.Utils;
using CyveVia.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.Graphics;
using CyveVia.Droid;
using CyveVia.Core.Constants;
using System.Collections.Generic;
using Android.Text;
using Android.Content;
using TalbeTo.Droid.Views.Invoice;
using Android.Views.InputMethods;
using System.Timers;
using Android.Views;

namespace TalbeTo.Droid.Views.ChangePassword
{

    [MvxActivityPresentation]
    [Activity(Label = "Change Password")]
	public class ChangePasswordView : BaseActivity<ChangePasswordViewModel>
	{
        EditText currentpassword;
        EditText newpassword;
		protected override int LayoutResource
		{
			get
			{
				return Resource.Layout.changepassword;
			}
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{

			base.OnCreate(savedInstanceState);          
			SetContentView(Resource.Layout.changepassword);

            // InitFields calls FindViewById and reads ViewModel, so it must run after
            // base.OnCreate and SetContentView.
            InitFields();
		}

        private void InitFields()
        {
            
            var currentpasswordhint = FindViewById<Android.Support.Design.Widget.TextInputLayout>(Resource.Id.db_current_password);              
            currentpassword = FindViewById<EditText>(Resource.Id.current_password_field);
            var newpasswordhint = FindViewById<Android.Support.Design.Widget.TextInputLayout>(Resource.Id.db_new_password);
            newpassword = FindViewById<EditText>(Resource.Id.new_password_field);

            // The hints come from view model strings rather than the layout, so the text depends
            // on what the view model holds when the screen is created.
            currentpassword.Hint = ViewModel.StringCurrentPassword;
            newpassword.Hint = ViewModel.StringNewPassword;

            var busy = this.FindViewById<ProgressBar>(Resource.Id.mainProgress);

            var textfieldlist = new List<EditText>() { currentpassword, newpassword };
            SetFont(textfieldlist, ViewConstants.Fonts.SofiaPro);            
           
            var set = this.CreateBindingSet<ChangePasswordView, ChangePasswordViewModel>();
            // The "Visibility" converter turns the IsBusy flag into the bar's Visibility, and none
            // of the bindings take effect until Apply runs.
            set.Bind(busy).For(v => v.Visibility).To(vm => vm.IsBusy).WithConversion("Visibility");
            set.Apply();

        }

        /// <summary>
        /// Looks the font up in the custom font table built from Assets. If the font is missing,
        /// TryGetValue leaves tf null and no field is changed. Passing tf.Style keeps the
        /// typeface's own style.
        /// </summary>
        public void SetFont(List<EditText> textFields, CyveVia.Core.Constants.ViewConstants.Fonts font)
        {
            Typeface tf;
            CyveVia.Droid.Utils.AndroidResources.GetCustomFonts(Assets).TryGetValue(font, out tf);

            foreach (var tv in textFields)
                if (tf != null)
                    tv.SetTypeface(tf, tf.Style);

        }

        /// <summary>
        /// Returns true for every event, so each touch counts as consumed. On Down it hides the
        /// soft keyboard and calls PerformClick so click handlers still run; an exception is only
        /// written to the console. Up and every other action do nothing.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    try
                    {
                        InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                        // The touched view's window token is used so this works even when no view
                        // holds focus.
                        imm.HideSoftInputFromWindow(v.WindowToken, HideSoftInputFlags.NotAlways);
                        v.PerformClick();
                        // This break leaves the switch, so the outer break is reached only after
                        // an exception.
                        break;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.StackTrace);
                    }
                    break;
                case MotionEventActions.Up:
                    break;
            }
            return true;
        }

	}
}
