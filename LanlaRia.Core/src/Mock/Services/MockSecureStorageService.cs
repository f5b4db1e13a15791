using System.Collections.Generic;
using LanlaRia.Core.Services.Interfaces;

namespace LanlaRia.Core.Mock.Services
{
    /// <summary>
    /// This class mocks the behavior for a Secure Storage Service.
    /// </summary>
    public class MockSecureStorageService : ISecureStorageService
    {
        /// <summary>
        /// Static, so every instance shares one store for the life of the process, and nothing is
        /// persisted.
        /// </summary>
        private static readonly Dictionary<string, string> dictionary = new Dictionary<string, string>();

        public MockSecureStorageService()
        {
        }

        /// <summary>
        /// Sets a value for a specific key.
        /// </summary>
        /// <param name="key">Key to set value.</param>
        /// <param name="value">Value that will be retrieved when calling <see cref="GetValue(Keys)"/></param>
        public void SetValue(Keys key, string value)
        {
            // Keys are stored by their ToString name; setting a key again replaces the old value.
            dictionary[key.ToString()] = value;
        }

        /// <summary>
        /// Gets a value that corresponds to a specific key.
        /// </summary>
        /// <param name="key">Key that was used when calling <see cref="SetValue(Keys, string)"/></param>
        /// <returns>Returns a <see cref="string"/> value if found; Otherwise <see cref="string.Empty"/></returns>
        public string GetValue(Keys key)
        {
            // A missing key gives string.Empty, not null, so a stored empty string and a missing
            // key look the same to callers.
            if (dictionary.TryGetValue(key.ToString(), out string result)) {
                return result;
            }

            return string.Empty;
        }

        /// <summary>
        /// Removes a value that corresponds to a specific key.
        /// </summary>
        /// <param name="key">Key that was used when calling <see cref="SetValue(Keys, string)"/></param>
        /// <returns>Returns a <see cref="bool"/> value indiciting whether the value was successfully removed or not.</returns>
        public bool RemoveValue(Keys key)
        {
            // False when the key was never set.
            return dictionary.Remove(key.ToString());
        }
    }
}
