// Stand-in for MvvmCross core (not served here): ClearAllSingletons, what a host does when the
// app's process ends: the IoC container starts again empty.
using MvvmCross.IoC;

namespace MvvmCross.Base
{
    public abstract class MvxSingleton
    {
        public static void ClearAllSingletons()
        {
            Mvx.IoCProvider = new MvxIoCProvider();
        }
    }
}
