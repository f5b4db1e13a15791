// Stand-in for MvvmCross core (not served here): a URL route, declared on a view-model assembly. A URL that the
// regex matches goes to the view model, or through the navigation facade, named by the type.
using System;

namespace MvvmCross.Navigation
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class MvxNavigationAttribute : Attribute
    {
        public MvxNavigationAttribute(Type viewModelOrFacade, string uriRegex)
        {
            ViewModelOrFacade = viewModelOrFacade;
            UriRegex = uriRegex;
        }

        public Type ViewModelOrFacade { get; }

        public string UriRegex { get; }
    }
}
