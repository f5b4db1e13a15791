// Stand-in for PhotoView (not served here): plain; a zoomable image view whose attacher keeps its settings.
using Android.Content;
using Android.Widget;

namespace ImageViews.Photo
{
    public class PhotoView : ImageView
    {
        public PhotoView(Context context) : base(context)
        {
        }
    }

    public class PhotoViewAttacher : Java.Lang.Object
    {
        public PhotoViewAttacher(ImageView imageView)
        {
        }

        public float MinimumScale { get; set; }

        public float MediumScale { get; set; }

        public float MaximumScale { get; set; }

        public bool Zoomable { get; set; }

        public void Update()
        {
        }
    }
}
