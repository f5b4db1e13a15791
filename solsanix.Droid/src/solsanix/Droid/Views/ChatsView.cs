/*
 * Fragment that shows the list of group channels with a search box. OnCreateView calls the base,
 * which already inflates FragmentId into the View field. It then inflates the same layout a second
 * time and returns that second copy, so the recycler view and search controls are wired on the
 * returned view. The title shows the current nickname from LocalCache.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Widget;
using jalretor.Droid.Controls;
using jalretor.Core.Constants;
using jalretor.Core.Services;
using jalretor.Core.ViewModels;
using solsanix.Converters;
using solsanix.Droid.TemplateSelectors;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using sendbirdconnect.Models;

namespace solsanix.Droid.Views
{
    public class ChatsView : BaseFragment
    {
        FontRecyclerViewAdapter _chatAdapter;
        MvxRecyclerView _chatRecyclerView;
        LinearLayout layout;
        Android.Support.V7.Widget.SearchView searchView;

        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.ChatsView;
            }
        }

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public new ChatListViewModel ViewModel
        {
            // Casts the base view model, so a view model of another type throws
            // InvalidCastException when read.
            get { return (ChatListViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }


        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
           var  view  = this.BindingInflate(Resource.Layout.ChatsView, null);

            view.SetBackgroundColor(Android.Graphics.Color.White);
            // For example, a nickname of guest gives the title Group Channels (guest).
            this.Activity.Title = string.Format("Group Channels ({0})", LocalCache.Instance.CurrentNickName);
            InitChatRecyclerView(view);
            InitControls(view);

            return view;
        }


        void InitControls(View view)
        {
            layout = view.FindViewById<LinearLayout>(Resource.Id.focusLayout);
            searchView = view.FindViewById<Android.Support.V7.Widget.SearchView>(Resource.Id.searchView);
            searchView.QueryHint = "Search";
            // Iconified false keeps the search field expanded. Focusable false stops it from
            // taking focus on its own.
            searchView.Iconified = false;
            searchView.Focusable = false;
            searchView.Close += delegate (object sender, Android.Support.V7.Widget.SearchView.CloseEventArgs e) {


                // Closing the search box drops focus from it.
                searchView.ClearFocus();
            };
          
           
        }


        void InitChatRecyclerView(View view)
        {
            _chatRecyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.chats_recycler_view);


            // binding all TextView that have NieR typeface
            var fontDictionary = new System.Collections.Generic.Dictionary<jalretor.Core.Constants.ChatConstants.Fonts, int[]>();

            // Maps one font to the row TextView ids that FontRecyclerViewAdapter receives along
            // with the binding context.
            fontDictionary.Add(jalretor.Core.Constants.ChatConstants.Fonts.NierGothicNoKern,
                new[] { Resource.Id.text_group_channel_list_topic, Resource.Id.text_group_channel_list_unread_count, Resource.Id.text_group_channel_list_message, Resource.Id.text_group_channel_list_date });

            _chatAdapter = new FontRecyclerViewAdapter((IMvxAndroidBindingContext)BindingContext, fontDictionary);
            _chatRecyclerView.Adapter = _chatAdapter;
              }



        public override void OnResume()
        {
            // Focus moves to the container layout before the base resume runs, which keeps it off
            // the search field.
            layout.RequestFocus();
            base.OnResume();

        }
    }
}
