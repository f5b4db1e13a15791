using System;

namespace jalretor.Core.Services.Interfaces
{
    public interface IDialogService
    {
        void Alert(string title, string message, string okButtonText);
        void AlertWithCallback(string title, string message, string okButtonText, Action callback = null);
    }
}
