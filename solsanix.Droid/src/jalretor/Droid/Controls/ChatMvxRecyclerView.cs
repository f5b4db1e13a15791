/*
 * Provides a recycler view that carries two item-click commands, plus two adapters that style and
 * wire up each row as it is inflated. FontRecyclerViewAdapter applies cached typefaces to the text
 * views listed for each font. ChatRecyclerViewAdapter builds on that and registers itself as the
 * click listener on views whose ids appear in its two id arrays. When one of those views is
 * clicked, the adapter finds the row's item through the ChatMvxRecyclerView it was given. It then
 * executes that view's ItemClick1 or ItemClick2 with the item, so the commands must be bound on
 * that same recycler view instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using jalretor.Core.Constants;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace jalretor.Droid.Controls
{
    public class ChatMvxRecyclerView : MvxRecyclerView
    {
        ICommand _itemClick1;

        /// <summary>
        /// Executed with the row's item when a clicked view's id is in the adapter's first id
        /// array.
        /// </summary>
        public ICommand ItemClick1
        {
            get { return _itemClick1; }
            set
            {
                if (_itemClick1 == value) { return; }
                _itemClick1 = value;
            }
        }

        ICommand _itemClick2;

        /// <summary>
        /// Executed with the row's item when a clicked view's id is in the second id array but not
        /// the first.
        /// </summary>
        public ICommand ItemClick2
        {
            get { return _itemClick2; }
            set
            {
                if (_itemClick2 == value) { return; }
                _itemClick2 = value;
            }
        }

        public ChatMvxRecyclerView(Context context, IAttributeSet attr) : base(context, attr)
        {
        }

        public ChatMvxRecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class FontRecyclerViewAdapter : MvxRecyclerAdapter
    {
        /// <summary>
        /// Overwritten on every inflation, so it refers only to the most recently inflated row
        /// view.
        /// </summary>
        protected View inflatedView;

        /// <summary>
        /// Maps each font key to the ids of text views in a row layout that get that font; when
        /// null, no fonts are applied.
        /// </summary>
        protected Dictionary<ChatConstants.Fonts, int[]> _fontDictionary;

        public FontRecyclerViewAdapter(IMvxAndroidBindingContext context, Dictionary<ChatConstants.Fonts, int[]> fontDictionary) : base(context)
        {
            _fontDictionary = fontDictionary;
        }

        /// <summary>
        /// Fonts and click listeners are set here, when a row view is inflated for a new holder,
        /// rather than on each bind.
        /// </summary>
        protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            inflatedView = base.InflateViewForHolder(parent, viewType, bindingContext);
            SetupRecyclerView(inflatedView);

            return inflatedView;
        }

        protected virtual void SetupRecyclerView(View view)
        {
            if (_fontDictionary != null)
            {
                foreach (var kvp in _fontDictionary)
                {
                    // The shared font cache is filled on first use; if the key is not in it,
                    // customFont stays null and that null is still assigned below.
                    jalretor.Droid.Utils.AndroidResources.GetCustomFonts(view.Context.Assets).TryGetValue(kvp.Key,
                                                                                                               out Android.Graphics.Typeface customFont);

                    foreach (int viewId in kvp.Value)
                    {
                        // Ids not present in this row's layout return null and are skipped, so one
                        // dictionary can serve several row layouts.
                        var textView = view.FindViewById<TextView>(viewId);

                        if (textView != null)
                        {
                            textView.Typeface = customFont;
                        }
                    }
                }
            }
        }
    }

    public class ChatRecyclerViewAdapter : FontRecyclerViewAdapter, View.IOnClickListener
    {
        /// <summary>
        /// Used both to map a clicked view back to its row holder and to reach the two click
        /// commands.
        /// </summary>
        protected ChatMvxRecyclerView _customMvxRecyclerView { get; set; }

        protected int[] _clickablePieceIds1;

        protected int[] _clickablePieceIds2;

        public ChatRecyclerViewAdapter(IMvxAndroidBindingContext context, int[] clickablePieceIds1, int[] clickablePieceIds2, ChatMvxRecyclerView CustomMvxRecyclerView, Dictionary<ChatConstants.Fonts, int[]> fontDictionary = null) : base(context, fontDictionary)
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
        /// Fonts are applied first, then this adapter becomes the click listener for every matching
        /// view in each id array; ids missing from the row are skipped.
        /// </summary>
        protected override void SetupRecyclerView(View view)
        {
            base.SetupRecyclerView(view);

            //One

            if (_clickablePieceIds1 != null)
            {
                foreach (int viewId in _clickablePieceIds1)
                {
                    var clickablePieceView = view.FindViewById(viewId);

                    if (clickablePieceView != null)
                    {
                        SetPiece1Action(clickablePieceView);
                    }
                }
            }

            //Two

            if (_clickablePieceIds2 != null)
            {
                foreach (int viewId in _clickablePieceIds2)
                {
                    var clickablePieceView = view.FindViewById(viewId);

                    if (clickablePieceView != null)
                    {
                        SetPiece2Action(clickablePieceView);
                    }
                }
            }
        }

        /// <summary>
        /// Overridable hook; the default routes clicks on these views to OnClick below.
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
            // Finds the row that contains the clicked piece; its LayoutPosition is then used to
            // read the bound item.
            var viewHolder = _customMvxRecyclerView.FindContainingViewHolder(view);
            var item = GetItem(viewHolder.LayoutPosition);

            // Test for first Commands

            if (containedInArray(_clickablePieceIds1, view.Id))
            {
                // The first array takes priority: an id listed in both arrays runs only ItemClick1
                // because of the return.
                _customMvxRecyclerView.ItemClick1.Execute(item);
                return;
            }
            
            // Test for Second Commands

            if (containedInArray(_clickablePieceIds2, view.Id))
            {
                // Reached only for ids not in the first array; a clicked id that is in neither
                // array does nothing.
                _customMvxRecyclerView.ItemClick2.Execute(item);
                return;
            }
        }

        /// <summary>
        /// Returns false for a null array, so either id array may be passed as null.
        /// </summary>
        bool containedInArray(int[] array, int element)
        {
            if (array != null)
            { 
                var index = Array.IndexOf(array, element);
                return index != -1;
            }
            return false;
        }
    }
}
