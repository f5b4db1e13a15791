/*
 * Base for objects that report an IsBusy flag through INotifyPropertyChanged, raising events by
 * name or by member expression.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace CyveVia.Core.ViewModels.Base
{
    public abstract class BusyState : INotifyPropertyChanged
    {
        protected bool _isBusy;
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                RaisePropertyChanged("IsBusy");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            // Takes the member name from the lambda body, so () => IsBusy raises "IsBusy"; a body
            // that is not a member access throws InvalidCastException.
            RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

    }
}
