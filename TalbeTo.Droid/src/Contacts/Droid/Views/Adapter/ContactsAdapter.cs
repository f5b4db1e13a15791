/*
 * Shows a sectioned customer list in an Android list view and lets the fast-scroll index jump
 * between letter sections. UpdateIndices flattens the view model's grouped customers into one list
 * and takes over its map of letter to first row. GetView, the ISectionIndexer methods and the
 * click handlers all read that shared state. The constructor and every NotifyDataSetChanged
 * rebuild it, so it follows the view model's data.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TalbeTo.Core.ViewModels.Customers;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Platforms.Android.Binding.Views;
using System;
using Android.Gms.Maps;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Runtime;
using ralveza.Android.Views;
using Android.Graphics;
using CyveVia.Core.Constants;
using CyveVia.Droid.Utils;

namespace Contacts.Droid.Views.Adapter
{
    public class ContactsAdapter : MvxAdapter, ISectionIndexer
    {
        private Context context;
        private string[] sections;
        private Java.Lang.Object[] sectionsObjects;
        /// <summary>
        /// Customers in display order; the start rows in alphaIndex and the position passed to
        /// GetView index into this list.
        /// </summary>
        private List<CustomerViewModel> flattenedItems = new List<CustomerViewModel>();
        /// <summary>
        /// Maps a section key to the row where that section starts; it is the view model's own
        /// SectionHeaders dictionary, not a copy, so changes there show here.
        /// </summary>
        private Dictionary<string, int> alphaIndex;
        private IMvxAndroidBindingContext bindingContext;

        public ContactsAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
            this.context = context;
            this.bindingContext = bindingContext;
            // Builds the indices at once, so the binding context must already hold a
            // CustomersViewModel with its customers loaded.
            this.UpdateIndices();
        }

        public int GetPositionForSection(int section)
        {
            // Looks up the start row of the section at that index; sections and alphaIndex are
            // filled together in UpdateIndices.
            return this.alphaIndex[this.sections[section]];
        }

        /// <summary>
        /// Returns the last section whose start row is at or before the position, scanning in order
        /// and relying on start rows rising with the section index. With starts A=0, B=3, C=7 and
        /// position 5, sections 0 and 1 qualify and section 2 stops the scan, so 1 is returned; a
        /// position before every start returns 0.
        /// </summary>
        public int GetSectionForPosition(int position)
        {
            int prevSection = 0;
            for (int i = 0; i < this.sections.Length; i++)
            {
                if (this.GetPositionForSection(i) > position)
                {
                    break;
                }
                prevSection = i;
            }
            return prevSection;
        }

        public Java.Lang.Object[] GetSections()
        {
            return this.sectionsObjects;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            bool shouldShowHeader = true;
            var c = this.flattenedItems.ElementAt(position);
            if (position != 0)
            {
                // Row 0 always gets a header; any other row gets one only when a section starts
                // exactly there.
                shouldShowHeader = alphaIndex.ContainsValue(position);
            }

            var view = convertView;
            CustomerViewHolder viewHolder = null;
            if (view == null)
            {
                view = this.bindingContext.BindingInflate(Resource.Layout.customer_item, null);
                viewHolder = new CustomerViewHolder()
                {
                    CustomerName = view.FindViewById<TextView>(Resource.Id.customerNameTextView),
                    CustomerStreet = view.FindViewById<TextView>(Resource.Id.customerStreetTextView),
                    SeparatorTextView = view.FindViewById<TextView>(Resource.Id.customerSeparatorTextView),
                    AvatarImageView = (FFImageLoading.Cross.MvxCachedImageView)view.FindViewById(Resource.Id.cachedAvatarImageView),
                    ChatIcon = view.FindViewById<ImageView>(Resource.Id.chatIcon),
                    CustomerItem = view.FindViewById<LinearLayout>(Resource.Id.customerItem)
                };
                // Keeps the holder on the view so a recycled row skips the FindViewById lookups.
                view.Tag = viewHolder;
            }
            else
            {
                viewHolder = view.Tag as CustomerViewHolder;
            }

            viewHolder.CustomerName.Text = c.Name;
            viewHolder.CustomerStreet.Text = c.Address;
            // The click handlers below are attached once per view and read this when tapped, so it
            // must be refreshed on every bind for a recycled row to act on the customer it now
            // shows.
            viewHolder.AdapterIndex = position;
            
            List<TextView> textFieldsBold = new List<TextView> { viewHolder.CustomerName, viewHolder.SeparatorTextView };
            List<TextView> textFields = new List<TextView> { viewHolder.CustomerStreet };

            SetFont(textFieldsBold, ViewConstants.Fonts.MavenProMedium, view);
            SetFont(textFields, ViewConstants.Fonts.MavenProRegular, view);

            var x = FFImageLoading.ImageService.Instance
                .LoadUrl(c.AvatarUrl)
                .Transform(new FFImageLoading.Transformations.CircleTransformation())
                .LoadingPlaceholder("", FFImageLoading.Work.ImageSource.Filepath)
                .FadeAnimation(true, true, 5);

            x.Into(viewHolder.AvatarImageView);

            if (!shouldShowHeader)
            {
                viewHolder.SeparatorTextView.Visibility = ViewStates.Gone;
            }
            else
            {
                viewHolder.SeparatorTextView.Visibility = ViewStates.Visible;
                // The header text is the key whose start row equals this position; at row 0 this
                // needs a section that starts at 0.
                viewHolder.SeparatorTextView.Text = this.alphaIndex.Where(z => z.Value == position).ToList()[0].Key;
            }

            // Invisible rather than Gone keeps the icon's space, so rows with and without chat
            // line up.
            viewHolder.ChatIcon.Visibility = c.DisplayChatIcon ? ViewStates.Visible : ViewStates.Invisible;
            var chatIcon = viewHolder.ChatIcon;
            // Attaching only when no listener exists stops handlers piling up each time a recycled
            // view is rebound.
            if (!chatIcon.HasOnClickListeners)
            {
                chatIcon.Click += (sender, e) =>
                {
                    var sourceItem = this.flattenedItems.ElementAt(viewHolder.AdapterIndex);
                    ChatToCustomer(sourceItem.Data.ConsumerUserId);
                };
            }


            var item = viewHolder.CustomerItem;
            if (!item.HasOnClickListeners)
            {
                item.Click += (sender, e) =>
                {
                    var customerViewModel = flattenedItems.ElementAt(viewHolder.AdapterIndex);
                    var vm = (this.bindingContext.DataContext as CustomersViewModel);
                    vm.ViewCustomerCommand.Execute(customerViewModel);
                };
            }

            return view;
        }

        public async void ChatToCustomer(string consumerUserId)
        {
            CustomersViewModel currentVM = bindingContext.DataContext as CustomersViewModel;
            // The id is stored on the chat helper even when empty; a chat is started only for a
            // non-empty id.
            currentVM.ChatHelper.ResolvedUserId = consumerUserId;

            if (!string.IsNullOrEmpty(consumerUserId))
            {
                SendBirdViewSupport.Instance.StartNewChat(currentVM.ChatHelper.ResolvedUserId);
            }
        }

        public void UpdateIndices()
        {
            CustomersViewModel vm = bindingContext.DataContext as CustomersViewModel;
            var allSections = vm.Customers;

            // Concatenates every group's customers in the order the groups enumerate, which must
            // match the rows SectionHeaders points at.
            this.flattenedItems = allSections.SelectMany(x => x.Value).Select(x => x).ToList();

            // With no customers the section fields keep their earlier values, null if none were
            // ever loaded.
            if (this.flattenedItems.Count > 0)
            {
                this.sections = vm.SectionHeaders.Keys.ToArray();
                this.alphaIndex = vm.SectionHeaders;
                this.sectionsObjects = vm.SectionHeaders.Keys.Select(x => new Java.Lang.String(x)).ToArray();
            }
        }

        public override void NotifyDataSetChanged()
        {
            // Rebuilt before the base call so rows rebound by it read the new list and section
            // map.
            this.UpdateIndices();
            base.NotifyDataSetChanged();
        }

        public void SetFont(List<TextView> textFields, ViewConstants.Fonts font, View convertView)
        {
            Typeface typeFace;
            // If the font is not found, typeFace stays null and the text views keep their current
            // typeface.
            AndroidResources.GetCustomFonts(convertView.Context.Assets).TryGetValue(font, out typeFace);

            foreach (TextView t in textFields)
            {
                if (typeFace != null)
                    t.SetTypeface(typeFace, typeFace.Style);
            }
        }
    }
}
