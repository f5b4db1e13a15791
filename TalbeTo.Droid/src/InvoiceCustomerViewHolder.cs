/*
 * Caches one invoice customer row's child views and position on the row view for recycling and
 * click lookups.
 */
using FFImageLoading.Cross;
using Android.Widget;

public class InvoiceCustomerViewHolder : Java.Lang.Object
{
	public TextView CustomerName { get; set; }
	public TextView CustomerStreet { get; set; }
	public TextView CustomerCity { get; set; }
	public TextView SeparatorTextView { get; set; }
	public MvxCachedImageView AvatarImageView { get; set; }
	public LinearLayout CustomerItem { get; set; }
	public int AdapterIndex { get; set; }
}
