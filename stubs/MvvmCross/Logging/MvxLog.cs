// Stand-in for MvvmCross core (not served here): the logging interfaces; no provider is registered
// by default.
using System;

namespace MvvmCross.Logging
{
    public enum MvxLogLevel
    {
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }

    public interface IMvxLog
    {
        bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters);
    }

    public interface IMvxLogProvider
    {
        IMvxLog GetLogFor(string name);
    }

    public static class MvxLogExtensions
    {
        public static void Trace(this IMvxLog logger, string message)
        {
            logger.Log(MvxLogLevel.Trace, () => message);
        }

        public static void Error(this IMvxLog logger, string message)
        {
            logger.Log(MvxLogLevel.Error, () => message);
        }
    }
}
