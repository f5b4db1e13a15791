/*
 * Holds one bindable email string; SetProperty notifies bindings only when the assigned value
 * differs.
 */
using MvvmCross.ViewModels;
namespace TalbeTo.Core.ViewModels
{
    public class ForgotPasswordResultViewModel : MvxViewModel
    {
        private string _email = string.Empty;

        public string Email
        {
            get { return _email; }
            set { SetProperty(ref _email, value); }
        }
    }
}
