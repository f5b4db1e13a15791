// Stand-in for FFImageLoading (not served here): plain; keeps the configuration, loads no image.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using FFImageLoading.Config;
using FFImageLoading.Work;

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        public Configuration Config { get; private set; } = new Configuration();

        public void Initialize(Configuration configuration)
        {
            Config = configuration;
        }

        public TaskParameter LoadUrl(string url)
        {
            return new TaskParameter();
        }

        public TaskParameter LoadStream(Func<CancellationToken, Task<Stream>> stream)
        {
            return new TaskParameter();
        }
    }
}

namespace FFImageLoading.Config
{
    public class Configuration
    {
        public System.Net.Http.HttpClient HttpClient { get; set; }
    }
}

namespace FFImageLoading.Work
{
    public enum ImageSource
    {
        Filepath,
        ApplicationBundle
    }

    public interface ITransformation
    {
    }

    public class TaskParameter
    {
        public TaskParameter Transform(ITransformation transformation)
        {
            return this;
        }

        public TaskParameter LoadingPlaceholder(string path, ImageSource source = ImageSource.Filepath)
        {
            return this;
        }

        public TaskParameter FadeAnimation(bool enabled, bool? enabledForPlaceholder = null, int? duration = null)
        {
            return this;
        }

        /// <summary>Names the view (an Android image view) the image goes into; no image is loaded here.</summary>
        public void Into(object imageView)
        {
        }
    }
}

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : FFImageLoading.Work.ITransformation
    {
    }
}
