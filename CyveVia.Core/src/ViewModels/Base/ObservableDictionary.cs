using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace CyveVia.Core.ViewModels.Base
{
    /// <summary>
    /// Dictionary of validation errors by field name that tells bound views about every change; a
    /// missing key reads as the default value, so a field without an error shows nothing.
    /// </summary>
    public class ObservableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public new TValue this[TKey key]
        {
            get => TryGetValue(key, out var value) ? value : default;
            set
            {
                base[key] = value;
                OnChanged();
            }
        }

        public new bool Remove(TKey key)
        {
            var removed = base.Remove(key);
            if (removed)
            {
                OnChanged();
            }
            return removed;
        }

        void OnChanged()
        {
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
        }
    }
}
