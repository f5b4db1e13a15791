// Stand-in for MvvmCross core (not served here): there is no UI thread here, so work meant for the
// main thread runs at once on the caller's thread.
using System;
using System.Threading.Tasks;

namespace MvvmCross.Base
{
    public interface IMvxMainThreadAsyncDispatcher
    {
        Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true);
    }

    public class MvxMainThreadAsyncDispatcher : IMvxMainThreadAsyncDispatcher
    {
        public static MvxMainThreadAsyncDispatcher Instance { get; } = new MvxMainThreadAsyncDispatcher();

        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            try
            {
                action();
            }
            catch (Exception e) when (maskExceptions)
            {
                Console.WriteLine($"(MvvmCross) exception masked on the main thread: {e.Message}");
            }
            return Task.CompletedTask;
        }
    }
}
