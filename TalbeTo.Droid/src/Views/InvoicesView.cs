/*
 * Tab fragment for invoices that applies custom fonts to its labels and lets rows of its recycler
 * view be swiped through SwipeToRemoveInvoiceHelper. Fonts come from the dictionary returned by
 * AndroidResources.GetCustomFonts for the parent activity's assets.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Widget;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.Base;
using TalbeTo.Droid.CustomControls;
using CyveVia.Core.Constants;
using CyveVia.Droid.Utils;
using CyveVia.Droid.Views;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace TalbeTo.Droid.Views
{
    [MvxTabLayoutPresentation(TabLayoutResourceId = Resource.Id.tab_layout, ViewPagerResourceId = Resource.Id.viewpager, ActivityHostViewModelType = typeof(LandingViewModel))]
    [Register("InvoicesView")]
    public class InvoicesView : BaseFragment<InvoicesViewModel>
    {
        protected override int FragmentId => Resource.Layout.InvoicesView;
        #region Overrides of Fragment

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var v = base.OnCreateView(inflater, container, savedInstanceState);

            // Two label groups get different fonts: the first AntonRegular, the second
            // HelveticaConDeuBd.
            var textFields1 = new List<TextView>() { View.FindViewById<TextView>(Resource.Id.InvoiceAmount), View.FindViewById<TextView>(Resource.Id.InvoiceName), View.FindViewById<TextView>(Resource.Id.InvoiceStatus), View.FindViewById<TextView>(Resource.Id.textView3) };
            var textFields2 = new List<TextView>() { View.FindViewById<TextView>(Resource.Id.DateLabel), View.FindViewById<TextView>(Resource.Id.DateText), View.FindViewById<TextView>(Resource.Id.AmountLabel) };

            SetFont(textFields1, ViewConstants.Fonts.AntonRegular);
            SetFont(textFields2, ViewConstants.Fonts.HelveticaConDeuBd);
            var recyclerView = View.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            // Once attached, the ItemTouchHelper routes swipe gestures on recyclerView to
            // SwipeToRemoveInvoiceHelper.
            var ith = new ItemTouchHelper(new SwipeToRemoveInvoiceHelper());
            ith.AttachToRecyclerView(recyclerView);

            return v;
        }

        public void SetFont(List<TextView> textFields, ViewConstants.Fonts font)
        {
            Android.Graphics.Typeface typeFace;
            // If the font key is missing, TryGetValue leaves typeFace null and the loop changes no
            // field; the lookup runs once per call, not once per field.
            AndroidResources.GetCustomFonts(this.ParentActivity.Assets).TryGetValue(font, out typeFace);
            foreach (TextView t in textFields)
            {
                if (typeFace != null)
                {
                    // Passes the typeface's own style, so the face is applied without forcing bold
                    // or italic.
                    t.SetTypeface(typeFace, typeFace.Style);
                }
            }
        }
        #endregion
    }
}
