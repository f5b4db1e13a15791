// Stand-in for MvvmCross core (not served here): work meant for the main thread runs at once when the caller is on
// it, else it is posted to the UI thread's context that the platform's setup gives; with none, it runs at once.
using System;
using System.Threading;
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

        /// <summary>The UI thread's context, set by the platform's setup.</summary>
        public SynchronizationContext UiContext { get; set; }

        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            var context = UiContext;
            if (context == null || SynchronizationContext.Current == context)
            {
                Run(action, maskExceptions);
                return Task.CompletedTask;
            }
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            context.Post(_ =>
            {
                try
                {
                    Run(action, maskExceptions);
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            }, null);
            return done.Task;
        }

        private static void Run(Action action, bool maskExceptions)
        {
            try
            {
                action();
            }
            catch (Exception e) when (maskExceptions)
            {
                Console.WriteLine($"(MvvmCross) exception masked on the main thread: {e.Message}");
            }
        }
    }
}
