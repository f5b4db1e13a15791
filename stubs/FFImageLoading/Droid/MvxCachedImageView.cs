// Stand-in for FFImageLoading's Android part (not served here): plain; an image view that loads nothing.
using Android.Content;
using Android.Widget;

namespace FFImageLoading.Cross
{
    public class MvxCachedImageView : ImageView
    {
        public MvxCachedImageView(Context context) : base(context)
        {
        }
    }
}
