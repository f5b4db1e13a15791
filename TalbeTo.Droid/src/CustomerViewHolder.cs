/*
 * Holds the child views of one contacts row plus its current position, cached on the row view.
 */
using System;
using Android.Graphics;
using FFImageLoading.Cross;
using Android.Views;
using Android.Widget;
using CyveVia.Core.Constants;
using CyveVia.Droid.Utils;
using Android.Graphics.Drawables;

/// <summary>
/// Derives from Java.Lang.Object so it can be stored in View.Tag.
/// </summary>
public class CustomerViewHolder : Java.Lang.Object
{
	public TextView CustomerName { get; set; }
	public TextView CustomerStreet { get; set; }
	public TextView CustomerCity { get; set; }
	public TextView SeparatorTextView { get; set; }
	public MvxCachedImageView AvatarImageView { get; set; }
	public ImageView ChatIcon { get; set; }
	public LinearLayout CustomerItem { get; set; }
	public int AdapterIndex { get; set; }
}
