using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using CyveVia.Core.Constants;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CyveVia.Droid.CustomControls
{
    /// <summary>
    /// Adapter that attaches one shared click listener to pieces of each item and sends clicks to
    /// ItemClick1 or ItemClick2.
    /// </summary>
    public class CustomRecyclerViewAdapter : FontRecyclerViewAdapter, View.IOnClickListener
    {
        protected int[] _clickablePieceIds1;
        protected int[] _clickablePieceIds2;
        protected CustomMvxRecyclerView _customMvxRecyclerView  { get; set; }

        /// <summary>
        /// Creates a new CustomRecyclerViewAdapter instance with the ability to add click events on pieces of the items.
        /// </summary>
        /// <param name="context">Context of the RecyclerView.</param>
        /// <param name="clickablePieceIds1">Array that contains the ids of the pieces that will be able to handle interactions (Such as setting an action on a button).</param>
        /// <param name="clickablePieceIds2">Array that contains the ids of the pieces that will be able to handle interactions (Such as setting an action on a button).</param>
        /// <param name="CustomMvxRecyclerView">The instance of the CustomMvxRecyclerView where this adapter will be setup.</param>
        /// <param name="fontDictionary">The views that will have their fonts changed, and the new font the text will have.</param>
        public CustomRecyclerViewAdapter(IMvxAndroidBindingContext context, int[] clickablePieceIds1, int[] clickablePieceIds2, CustomMvxRecyclerView CustomMvxRecyclerView, 
            Dictionary<ViewConstants.Fonts, int[]> fontDictionary = null) : 
            base(context, fontDictionary)
        {
            _clickablePieceIds1 = clickablePieceIds1;
            _clickablePieceIds2 = clickablePieceIds2;
            _customMvxRecyclerView = CustomMvxRecyclerView;
        }

        protected override int GetItemsSourcePosition(int viewPosition)
        {
            return base.GetItemsSourcePosition(viewPosition);
        }

        /// <summary>
        /// Runs once for each item view made, so recycled views keep their listeners.
        /// </summary>
        protected override void SetupRecyclerView(View view)
        {
            base.SetupRecyclerView(view);

            if (_clickablePieceIds1 != null)
            {
                foreach (var pieceId in _clickablePieceIds1)
                {
                    var piece = view.FindViewById<View>(pieceId);
                    if (piece != null)
                    {
                        SetPiece1Action(piece);
                    }
                }
            }
            if (_clickablePieceIds2 != null)
            {
                foreach (var pieceId in _clickablePieceIds2)
                {
                    var piece = view.FindViewById<View>(pieceId);
                    if (piece != null)
                    {
                        SetPiece2Action(piece);
                    }
                }
            }
        }

        /// <summary>
        /// Sets up the action of the piece when the user clicks on it. Ex: Setting up the action of a button.
        /// </summary>
        protected virtual void SetPiece1Action(View clickablePiece)
        {
            clickablePiece.SetOnClickListener(this);
        }

        protected virtual void SetPiece2Action(View clickablePiece)
        {
            clickablePiece.SetOnClickListener(this);
        }

        public void OnClick(View view)
        {
            // Looks up the item from the row's current layout position, so the item found is the
            // one shown when the click happens.
            int pos = _customMvxRecyclerView.FindContainingViewHolder(view).LayoutPosition;

            var item = GetItem(pos);

            // An id found in both arrays only runs ItemClick1.
            if (containedInArray(_clickablePieceIds1, view.Id))
            {
                // ItemClick1 and ItemClick2 must be set before a click, or Execute throws.
                _customMvxRecyclerView.ItemClick1.Execute(item);
            }
            else if (containedInArray(_clickablePieceIds2, view.Id))
            {
                _customMvxRecyclerView.ItemClick2.Execute(item);
            }
        }
        private bool containedInArray(int[] array, int element)
        {
            if (array != null)
            {
                int i = Array.IndexOf(array, element);
                return !(i == -1);
            }

            return false;
        }
    }
}
