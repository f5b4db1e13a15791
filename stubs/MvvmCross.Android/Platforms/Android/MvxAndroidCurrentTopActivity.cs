// Stand-in for MvvmCross Android (not served here): the activity on top of the host's activity stack.
using Android.App;

namespace MvvmCross.Platforms.Android
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }

    public class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
    {
        public Activity Activity => DeviceHooks.TopActivity;
    }
}
