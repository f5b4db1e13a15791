// Stand-in for MvvmCross core (not served here): the lookup from view model types to view types.
using System;
using System.Collections.Generic;
using MvvmCross.ViewModels;

namespace MvvmCross.Views
{
    public interface IMvxView
    {
        object DataContext { get; set; }

        IMvxViewModel ViewModel { get; set; }
    }

    public interface IMvxViewsContainer
    {
        void Add(Type viewModelType, Type viewType);

        void AddAll(IDictionary<Type, Type> viewModelViewLookup);

        /// <summary>
        /// Null when no view is known for the view model type.
        /// </summary>
        Type GetViewType(Type viewModelType);
    }

    public class MvxViewsContainer : IMvxViewsContainer
    {
        readonly Dictionary<Type, Type> _lookup = new Dictionary<Type, Type>();

        public void Add(Type viewModelType, Type viewType)
        {
            _lookup[viewModelType] = viewType;
        }

        public void AddAll(IDictionary<Type, Type> viewModelViewLookup)
        {
            foreach (var pair in viewModelViewLookup)
            {
                Add(pair.Key, pair.Value);
            }
        }

        public Type GetViewType(Type viewModelType)
        {
            return viewModelType != null && _lookup.TryGetValue(viewModelType, out var viewType) ? viewType : null;
        }
    }
}
