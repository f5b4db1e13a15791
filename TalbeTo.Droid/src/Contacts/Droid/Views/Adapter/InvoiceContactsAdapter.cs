/*
 * Binds the invoice screen's sectioned customer list to an Android list view with a fast-scroll
 * letter index, working like the contacts adapter but without a chat icon and against an
 * InvoiceCustomerListViewModel. UpdateIndices flattens the view model's grouped customers and
 * adopts its letter-to-first-row map. GetView, the ISectionIndexer methods and the row click
 * handler all read that shared state, which the constructor and each NotifyDataSetChanged rebuild
 * before rows are bound.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TalbeTo.Core.ViewModels.Customers;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Platforms.Android.Binding.Views;
using TalbeTo.Core.ViewModels.Invoices;
using System;
using Android.Gms.Maps;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Runtime;
using Android.Graphics;
using CyveVia.Core.Constants;
using CyveVia.Droid.Utils;

namespace Contacts.Droid.Views.Adapter
{
    public class InvoiceContactsAdapter : MvxAdapter, ISectionIndexer
    {
        private Context context;
        private string[] sections;
        private Java.Lang.Object[] sectionsObjects;
        private List<CustomerViewModel> flattenedItems = new List<CustomerViewModel>();
        /// <summary>
        /// Section key to first row; shared with the view model's SectionHeaders, not copied.
        /// </summary>
        private Dictionary<string, int> alphaIndex;
        private IMvxAndroidBindingContext bindingContext;

        public InvoiceContactsAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
            this.context = context;
            this.bindingContext = bindingContext;
            // Needs the binding context to already carry an InvoiceCustomerListViewModel, since
            // the indices are read from it here.
            this.UpdateIndices();
        }

        public int GetPositionForSection(int section)
        {
            return this.alphaIndex[this.sections[section]];
        }

        public int GetSectionForPosition(int position)
        {
            // Finds the last section starting at or before position; for example starts 0, 4, 9
            // with position 4 give section 1, because 4 is not greater than 4.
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
                // Headers appear on row 0 and on each row where a section begins.
                shouldShowHeader = alphaIndex.ContainsValue(position);
            }

            var view = convertView;
            InvoiceCustomerViewHolder viewHolder = null;
            if (view == null)
            {
                view = this.bindingContext.BindingInflate(Resource.Layout.invoice_customer_item, null);
                viewHolder = new InvoiceCustomerViewHolder()
                {
                    CustomerName = view.FindViewById<TextView>(Resource.Id.customerNameTextView),
                    CustomerStreet = view.FindViewById<TextView>(Resource.Id.customerStreetTextView),
                    SeparatorTextView = view.FindViewById<TextView>(Resource.Id.customerSeparatorTextView),
                    AvatarImageView = (FFImageLoading.Cross.MvxCachedImageView)view.FindViewById(Resource.Id.cachedAvatarImageView),
                    CustomerItem = view.FindViewById<LinearLayout>(Resource.Id.customerItem)
                };
                view.Tag = viewHolder;
            }
            else
            {
                // Recycled views already carry their holder, so the child lookups run only once
                // per view.
                viewHolder = view.Tag as InvoiceCustomerViewHolder;
            }

            viewHolder.CustomerName.Text = c.Name;
            viewHolder.CustomerStreet.Text = c.Address;

            // Refreshed on every bind because the click handler, attached once, reads it when
            // tapped to find the customer this recycled row now shows.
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
                // Uses the key whose start row equals this position as the header label.
                viewHolder.SeparatorTextView.Text = this.alphaIndex.Where(z => z.Value == position).ToList()[0].Key;
            }


            var item = viewHolder.CustomerItem;
            // Guards against adding another handler each time the view is recycled.
            if (!item.HasOnClickListeners)
            {
                item.Click += (sender, e) =>
                {
                    var customerViewModel = this.flattenedItems.ElementAt(viewHolder.AdapterIndex);
                    (this.bindingContext.DataContext as InvoiceCustomerListViewModel).ViewCustomerCommand.Execute(customerViewModel);
                };
            }

            return view;
        }

        public void UpdateIndices()
        {
            InvoiceCustomerListViewModel vm = bindingContext.DataContext as InvoiceCustomerListViewModel;
            var allSections = vm.Customers;

            // Flattens the groups in enumeration order; the start rows in SectionHeaders index
            // into this list.
            this.flattenedItems = allSections.SelectMany(x => x.Value).Select(x => x).ToList
                ();
            // An empty list leaves sections, alphaIndex and sectionsObjects as they were.
            if (this.flattenedItems.Count > 0)
            {
                this.sections = vm.SectionHeaders.Keys.ToArray();
                this.alphaIndex = vm.SectionHeaders;
                // Java strings are needed because Android's indexer API returns Java objects.
                this.sectionsObjects = vm.SectionHeaders.Keys.Select(x => new Java.Lang.String(x)).ToArray();
            }
        }

        public override void NotifyDataSetChanged()
        {
            // Indices first, so the rebind driven by the base call sees current data.
            this.UpdateIndices();
            base.NotifyDataSetChanged();
        }

        public void SetFont(List<TextView> textFields, ViewConstants.Fonts font, View convertView)
        {
            Typeface typeFace;
            // A font missing from the custom set leaves typeFace null, and the fields are left
            // unchanged.
            AndroidResources.GetCustomFonts(convertView.Context.Assets).TryGetValue(font, out typeFace);

            foreach (TextView t in textFields)
            {
                if (typeFace != null)
                    t.SetTypeface(typeFace, typeFace.Style);
            }
        }
    }
}
