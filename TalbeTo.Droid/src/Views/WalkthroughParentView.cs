/*
 * Intro walkthrough: a ViewPager filled by a WalkthroughAdapter over WalkthroughData, with four
 * radio buttons that show and jump between pages. Tapping a button moves the pager to the page
 * with that button's index in the radio group. Scrolling the pager checks the button at the
 * current position. WalkthroughView is a page fragment created through newInstance; it keeps its
 * title, description and two image ids in its arguments bundle and reads them back in
 * OnCreateView.
 */
using System;
using System.Text;

using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V4.View;
using Android.Support.V4.App;
using Android.Graphics;

using TalbeTo.Core.ViewModels;
using TalbeTo.Droid.Adapters;
using CyveVia.Droid.Views;

namespace TalbeTo.Droid.Views
{
    [Activity(Label = "WalkthroughView")]
    public class WalkthroughParentView : BaseActivity<WalkthroughParentViewModel>, ViewPager.IOnPageChangeListener
    {
        private RadioGroup radioGroup;
        private ViewPager viewPager;
        private TextView skipIntro;

        private RadioButton rBtn1, rBtn2, rBtn3, rBtn4;

        protected override int LayoutResource => Resource.Layout.WalkthroughParentView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            viewPager = base.FindViewById<ViewPager>(Resource.Id.viewpager);

            var listFragments = new WalkthroughData();
            var authAdapter = new WalkthroughAdapter(SupportFragmentManager, listFragments);
            viewPager.Adapter = authAdapter;

            radioGroup = FindViewById<RadioGroup>(Resource.Id.radioDefault);
            // This activity is the listener for the three page callbacks below.
            viewPager.AddOnPageChangeListener(this);
            skipIntro = FindViewById<TextView>(Resource.Id.skip_intro);


            rBtn1 = FindViewById<RadioButton>(Resource.Id.btn1);
            rBtn2 = FindViewById<RadioButton>(Resource.Id.btn2);
            rBtn3 = FindViewById<RadioButton>(Resource.Id.btn3);
            rBtn4 = FindViewById<RadioButton>(Resource.Id.btn4);

            // All four buttons share one handler, which works out the target page from the
            // button's place in the group.
            rBtn1.Click += RadioBtnClicked;
            rBtn2.Click += RadioBtnClicked;
            rBtn3.Click += RadioBtnClicked;
            rBtn4.Click += RadioBtnClicked;

            // The asset path must match a font file in the app's assets, or CreateFromAsset
            // throws.
            skipIntro.Typeface = Typeface.CreateFromAsset(Assets, "Fonts/AvenirLTStd-Medium.otf");
        }

        /// <summary>
        /// The page index is the button's position among the radio group's children; for example,
        /// the third child moves to page 2. This holds only while the child order matches page
        /// order.
        /// </summary>
        private void RadioBtnClicked(object sender, EventArgs e)
        {
            var btn = (RadioButton)sender;
            int buttonIndex = radioGroup.IndexOfChild(btn);
            viewPager.SetCurrentItem(buttonIndex, true);
        }

        public void OnPageScrollStateChanged(int state)
        {
            Console.WriteLine("OnPageScrollStateChanged  " + state);
        }

        /// <summary>
        /// Called repeatedly during a drag, with the leftmost visible page as position, so the
        /// indicator follows the pager. If a position has no child, GetChildAt returns null and
        /// reading Id throws, so there must be at least as many group children as pages.
        /// </summary>
        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            Console.WriteLine("OnPageScrolled  " + position);
            radioGroup.Check(radioGroup.GetChildAt(position).Id);
        }

        public void OnPageSelected(int position)
        {
            Console.WriteLine("OnPageSelected " + position);
        }
    }

    /// <summary>
    /// Page fragment that builds its view only from values stored in Arguments.
    /// </summary>
    public class WalkthroughView : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Bundle keys shared by newInstance and OnCreateView; the two must use the same strings.
        /// </summary>
        private static string WALKTHROUGH_TITLE = "walkthrough_title";
        private static string WALKTHROUGH_DESCRIPTION = "walkthrough_description";
        private static string WALKTHROUGH_IMG = "walkthrough_img";
        private static string WALKTHROUGH_BG_IMG = "walkthrough_bg_img";

        /// <summary>
        /// Values go into Arguments rather than constructor parameters because Android recreates
        /// fragments through the no-argument constructor and restores their Arguments.
        /// </summary>
        public static WalkthroughView newInstance(string title, string description, int img, int bgImg)
        {
            var f = new WalkthroughView();

            var args = new Bundle();
            args.PutString(WALKTHROUGH_TITLE, title);
            args.PutString(WALKTHROUGH_DESCRIPTION, description);
            args.PutInt(WALKTHROUGH_IMG, img);
            args.PutInt(WALKTHROUGH_BG_IMG, bgImg);

            f.Arguments = args;

            return f;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Missing keys fall back to an empty string or 0.
            string title = Arguments.GetString(WALKTHROUGH_TITLE, "");

            string description = Arguments.GetString(WALKTHROUGH_DESCRIPTION, "");

            int img = Arguments.GetInt(WALKTHROUGH_IMG, 0);
            int bgImg = Arguments.GetInt(WALKTHROUGH_BG_IMG, 0);

            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            View view = inflater.Inflate(Resource.Layout.WalkthroughView, container, false);

            var _titleTV = (TextView)view.FindViewById(Resource.Id.titleText);
            var _descriptionTV = (TextView)view.FindViewById(Resource.Id.descriptionText);
            var _img = (ImageView)view.FindViewById(Resource.Id.walkthroughImg);

            // The title gets the medium font and the description the regular font, both loaded
            // from assets each time the view is created.
            _titleTV.Typeface = Typeface.CreateFromAsset(Context.Assets, "Fonts/AvenirLTStd-Medium.otf");
            _descriptionTV.Typeface = Typeface.CreateFromAsset(Context.Assets, "Fonts/AvenirLTStd-Roman.otf");

            _titleTV.Text = title;
            _descriptionTV.Text = description;
            _img.SetImageResource(img);
            _img.SetBackgroundResource(bgImg);

            return view;
        }
    }
}
