// Stand-in for MvvmCross core (not served here): a bindable wrapper around a task whose failure is
// handed to onException instead of being thrown.
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace MvvmCross.ViewModels
{
    public sealed class MvxNotifyTask : INotifyPropertyChanged
    {
        readonly Action<Exception> _onException;

        MvxNotifyTask(Task task, Action<Exception> onException)
        {
            Task = task;
            _onException = onException;
            TaskCompleted = MonitorTaskAsync();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Task Task { get; }

        /// <summary>
        /// Completes when Task does, and never faults.
        /// </summary>
        public Task TaskCompleted { get; }

        public TaskStatus Status => Task.Status;

        public bool IsCompleted => Task.IsCompleted;

        public bool IsNotCompleted => !Task.IsCompleted;

        public bool IsSuccessfullyCompleted => Task.Status == TaskStatus.RanToCompletion;

        public bool IsCanceled => Task.IsCanceled;

        public bool IsFaulted => Task.IsFaulted;

        public AggregateException Exception => Task.Exception;

        public Exception InnerException => Exception?.InnerException;

        public string ErrorMessage => InnerException?.Message;

        public static MvxNotifyTask Create(Func<Task> asyncAction, Action<Exception> onException = null)
        {
            Task task;
            try
            {
                task = asyncAction() ?? Task.CompletedTask;
            }
            catch (Exception e)
            {
                task = Task.FromException(e);
            }
            return Create(task, onException);
        }

        public static MvxNotifyTask Create(Task task, Action<Exception> onException = null)
        {
            return new MvxNotifyTask(task, onException);
        }

        async Task MonitorTaskAsync()
        {
            try
            {
                await Task;
            }
            catch (Exception e)
            {
                _onException?.Invoke(e);
            }
            foreach (var name in new[] { nameof(Status), nameof(IsCompleted), nameof(IsNotCompleted), nameof(IsSuccessfullyCompleted), nameof(IsCanceled), nameof(IsFaulted), nameof(Exception), nameof(InnerException), nameof(ErrorMessage) })
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
