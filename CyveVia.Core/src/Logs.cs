/*
 * Sends log output to the MvvmCross log provider when one is registered, and to the console when
 * none is. The logger is resolved on first use and cached, and until a provider can be resolved
 * each call tries the lookup again.
 */
using System;
using MvvmCross;
using MvvmCross.Logging;

namespace CyveVia.Core
{
    public static class Logs
    {
        private static IMvxLog instance;

        public static IMvxLog Instance
        {
            get
            {
                if (instance == null && Mvx.IoCProvider.CanResolve<IMvxLogProvider>())
                {
                    instance = Mvx.IoCProvider.Resolve<IMvxLogProvider>().GetLogFor("CyveVia");
                }
                return instance;
            }
        }

        public static void Write(Exception e)
        {
            // The provider gets only the stack trace, while the console fallback prints only the
            // message.
            if (Instance != null)
            { Instance.Error(e.StackTrace); }
            else
            { Console.WriteLine($"(CyveVia){e.Message}"); }
        }
        //Default TAG "CyveVia"
        public static void Write(string s, string tag = "CyveVia")
        {
            if (Instance != null)
            { Instance.Trace($"({tag}){s}"); }
            else
            { Console.WriteLine($"({tag}){s}"); }
        }
    }
}
