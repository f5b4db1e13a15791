// Stand-in for MvvmCross core (not served here): the static entry to the IoC container.
using System;
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        public static IMvxIoCProvider IoCProvider { get; internal set; } = new MvxIoCProvider();

        [Obsolete("Use Mvx.IoCProvider.Resolve")]
        public static T Resolve<T>() where T : class
        {
            return IoCProvider.Resolve<T>();
        }

        [Obsolete("Use Mvx.IoCProvider.RegisterSingleton")]
        public static void RegisterSingleton<T>(T instance) where T : class
        {
            IoCProvider.RegisterSingleton(instance);
        }
    }
}
