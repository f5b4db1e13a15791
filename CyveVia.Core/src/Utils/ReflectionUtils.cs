/*
 * Ends a view model's messenger subscriptions without naming each token. It finds instance
 * properties and fields, public or not, whose type is exactly MvxSubscriptionToken, and disposes
 * each non-null one.
 */
using MvvmCross.Plugin.Messenger;
using System.Reflection;
using MvvmCross.ViewModels;

namespace CyveVia.Core.Utils
{
    public static class ReflectionUtils
    {
        public static void UnsubscribeFromAllMessages(IMvxViewModel viewModel)
        {
            var properties = viewModel.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            foreach (var property in properties)
            {
                // Only an exact type match counts, so tokens held in collections or in
                // object-typed members are not disposed.
                if (property.PropertyType == typeof(MvxSubscriptionToken))
                {
                    var token = (MvxSubscriptionToken)property.GetValue(viewModel);
                    token?.Dispose();
                }
            }

            // Private fields declared in base classes are not returned for this type.
            // Auto-property backing fields are returned, so such a token is reached through both
            // loops.
            var fields = viewModel.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            foreach (var field in fields)
            {
                if (field.FieldType == typeof(MvxSubscriptionToken))
                {
                    var token = (MvxSubscriptionToken)field.GetValue(viewModel);
                    token?.Dispose();
                }
            }
        }

    }
}
