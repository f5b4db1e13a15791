/*
 * Turns the results of video capture, photo capture and gallery pick into byte arrays for the task
 * view model's upload methods. Videos are read whole from their resolved file path. Camera photos
 * and picked images are re-encoded as JPEG at quality 100. Picked files must pass the view model's
 * size check, and failures there are shown as toasts. Results other than Ok, and request codes not
 * listed, are ignored.
 */
using System.Linq;
using System.IO;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Provider;
using Android.Runtime;
using Android.Widget;
using LanlaRia.Core.Models;
using CyveVia.Core;
using CyveVia.Core.ViewModels;
using CyveVia.Core.ViewModels.Tasks;

namespace CyveVia.Droid.Views
{
    public abstract class BaseTaskMaintainActivity<TViewModel> : BaseMediaActivity<TViewModel> where TViewModel : TaskMaintainViewModel<BaseHkTask>
    {
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // A single stream is shared; the video branches replace it with one wrapping the
            // file's bytes.
            var memoryStream = new MemoryStream();
            Bitmap thumbnail = null;

            switch (requestCode)
            {
                case RequestVideoCapture:
                    if (resultCode == Result.Ok)
                    {
                        var uri = data.Data;
                        // The video's file path comes from the "_data" column, and the whole file
                        // is then read into memory.
                        var pathVideo = GetVideoPathFromURI(uri);
                        memoryStream = new MemoryStream(File.ReadAllBytes(pathVideo));
                        ViewModel.UploadVideo(memoryStream.ToArray());
                    }
                    break;
                case RequestImageCapture:
                    if (resultCode == Result.Ok)
                    {
                        var extras = data.Extras;
                        // Without an output URI, the camera returns only a small thumbnail bitmap
                        // in the "data" extra, and that thumbnail is what gets uploaded.
                        thumbnail = (Bitmap)extras.Get("data");
                        thumbnail.Compress(Bitmap.CompressFormat.Jpeg, 100, memoryStream);
                        ViewModel.UploadCameraImage(memoryStream.ToArray());
                    }
                    break;
                case RequestPickImage:
                    if (resultCode == Result.Ok)
                    {
                        var uri = data.Data;
                        if (uri.ToString().Contains("image"))
                        {
                            try
                            {
                                var normalizedUri = data.Data.NormalizeScheme();
                                // The size is checked on the file behind the URI before the image
                                // is decoded.
                                if (ViewModel.IsValidFileSize(new FileInfo(GetImagePathFromURI(normalizedUri)).Length))
                                {
                                    var uploadedFileOption = new BitmapFactory.Options();
                                    uploadedFileOption.InPreferredConfig = Bitmap.Config.Argb8888;
                                    // The full image is decoded, then re-encoded as JPEG at
                                    // quality 100 before the upload.
                                    var bitmap = MediaStore.Images.Media.GetBitmap(ContentResolver, normalizedUri);
                                    bitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, memoryStream);
                                    ViewModel.UploadSelectedImage(memoryStream.ToArray());
                                }
                                else
                                {
                                    Toast.MakeText(this, "Cannot uploading image bigger than 50MB", ToastLength.Long).Show();
                                }
                            }
                            catch (System.Exception ex)
                            {
                                // Any failure, such as a path that cannot be resolved, is shown as
                                // a toast instead of propagating.
                                Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
                            }
                        }
                        else if (uri.ToString().Contains("video"))
                        {
                            // The video branch checks the file size; any failure is shown to the
                            // user as a toast instead of crashing.
                            try
                            {
                                var filePath = GetVideoPathFromURI(uri);
                                // The same size check as for images applies, using the file's
                                // length on disk.
                                if (ViewModel.IsValidFileSize(new FileInfo(filePath).Length))
                                {
                                    memoryStream = new MemoryStream(File.ReadAllBytes(filePath));
                                    ViewModel.UploadVideo(memoryStream.ToArray());
                                }
                                else
                                {
                                    Toast.MakeText(this, "Cannot upload video bigger than the allowed size", ToastLength.Long).Show();
                                }
                            }
                            catch (System.Exception ex)
                            {
                                Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
                            }
                        }
                    }
                    break;

            }
        }
    }
}
