/*
 * Declares capture, pick, contact and location actions for a view.
 */
namespace CyveVia.Droid.Views
{
    public interface ICaptureMedia
    {
        void TakePicture();
        void TakeVideo();
        void PickMedia();
        void LoadContacts();
        void GetLocation();

    }
}
