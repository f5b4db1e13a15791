/*
 * A CustomRecyclerViewAdapter whose first group of pieces are edit texts. Instead of a click
 * listener, each text change in them executes the recycler's ItemClick1 with null, so the command
 * receives no item.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using CyveVia.Core.Constants;
using CyveVia.Droid.Utils;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CyveVia.Droid.CustomControls
{
    public class InvoiceRecyclerViewAdapter : CustomRecyclerViewAdapter
    {

        public InvoiceRecyclerViewAdapter(IMvxAndroidBindingContext context, 
            int[] clickablePieceIds1, int[] clickablePieceIds2, CustomMvxRecyclerView CustomMvxRecyclerView, 
            Dictionary<ViewConstants.Fonts, int[]> fontDictionary = null) : base(context, clickablePieceIds1, clickablePieceIds2, CustomMvxRecyclerView, fontDictionary)
        {
        }

        /// <summary>
        /// Each first-group piece must be an EditText or the cast throws; the handler is added once
        /// per inflated holder view.
        /// </summary>
        protected override void SetPiece1Action(View clickablePiece)
        {
            ((EditText)clickablePiece).AfterTextChanged += (sender, e) =>
            {
                _customMvxRecyclerView.ItemClick1.Execute(null);
            };
        }
    }
}
