/*
 * Resolves a "TalbeTo" logger lazily from the container and writes to the console while no log
 * provider is registered.
 */
using System;
using MvvmCross;
using MvvmCross.Logging;

namespace TalbeTo.Core
{
	public static class Logs
	{
		static IMvxLog instance = null;
		public static IMvxLog Instance
		{
			get
			{
				// Resolution is retried on every access until a provider becomes resolvable, and
				// the result is then cached.
				if (instance == null && Mvx.IoCProvider.CanResolve<IMvxLogProvider>())
				{
					instance = Mvx.IoCProvider.Resolve<IMvxLogProvider>().GetLogFor("TalbeTo");
				}

				return instance;
			}
		}

		public static void Write(Exception e)
		{
			if (Instance != null)
			{
                // Only the stack trace is logged here, not the exception message.
                Instance.Error(e.StackTrace);
			}
			else
			{
				Console.WriteLine("(TalbeTo)" + e.Message);
			}
		}

		public static void Write(string s)
		{
			if (Instance != null)
			{
                Instance.Trace(s);
			}
			else
			{
				Console.WriteLine("(TalbeTo)" + s);
			}
		}
	}
}
