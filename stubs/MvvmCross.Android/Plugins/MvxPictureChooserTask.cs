// Stand-in for MvvmCross's PictureChooser plugin, Android part (not served here): asks the camera or the picture
// library for a picture (an intent the device answers) and hands the picture's bytes to the caller.
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Provider;

namespace MvvmCross.Plugin.PictureChooser.Platforms.Android
{
    public class MvxPictureChooserTask : IMvxPictureChooserTask
    {
        public void TakePicture(int maxPixelDimension, int percentQuality, Action<Stream> pictureAvailable, Action assumeCancelled)
        {
            new ResultSink(percentQuality, pictureAvailable, assumeCancelled).StartActivityForResult(new Intent(MediaStore.ActionImageCapture), 0);
        }

        public void ChoosePictureFromLibrary(int maxPixelDimension, int percentQuality, Action<Stream> pictureAvailable, Action assumeCancelled)
        {
            var intent = new Intent(Intent.ActionPick);
            intent.SetType("image/*");
            new ResultSink(percentQuality, pictureAvailable, assumeCancelled).StartActivityForResult(intent, 0);
        }

        /// <summary>Receives the answer (never shown): a camera's bitmap in the "data" extra, or a picked file's uri.</summary>
        private sealed class ResultSink : Activity
        {
            private readonly int _percentQuality;
            private readonly Action<Stream> _pictureAvailable;
            private readonly Action _assumeCancelled;

            public ResultSink(int percentQuality, Action<Stream> pictureAvailable, Action assumeCancelled)
            {
                _percentQuality = percentQuality;
                _pictureAvailable = pictureAvailable;
                _assumeCancelled = assumeCancelled;
            }

            protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
            {
                if (resultCode != Result.Ok || data == null)
                {
                    _assumeCancelled();
                }
                else if (data.Extras?.Get("data") is Bitmap bitmap)
                {
                    var stream = new MemoryStream();
                    bitmap.Compress(Bitmap.CompressFormat.Jpeg, _percentQuality, stream);
                    stream.Position = 0;
                    _pictureAvailable(stream);
                }
                else
                {
                    _pictureAvailable(File.OpenRead(data.Data.Path));
                }
            }
        }
    }
}
