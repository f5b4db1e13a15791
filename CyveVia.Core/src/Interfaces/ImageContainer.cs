using LanlaRia.Core.Models;

namespace CyveVia.Core.Interfaces
{
    public class ImageContainer : IImageContainer
    {
        /// <summary>
        /// URL to be used for display image
        /// </summary>
        public string ImageUrl => SignedImageUrl.Url;

        /// <summary>
        /// title to be used for displaying image
        /// </summary>
        public string ImageTitle { get; }

        /// <summary>
        /// Starts as an empty SignedCookieUrl so ImageUrl can be read on a default instance;
        /// ImageUrl dereferences this, so null makes it throw.
        /// </summary>
        public SignedCookieUrl SignedImageUrl { get; set; } = new SignedCookieUrl();

        public ImageContainer()
        {
        }

        public ImageContainer(SignedCookieUrl signedCookieUrl, string imageTitle = "")
        {
            SignedImageUrl = signedCookieUrl;
            ImageTitle = imageTitle;
        }
    }
}
