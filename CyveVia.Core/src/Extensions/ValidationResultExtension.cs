/*
 * Converts MvvmValidation results into observable string dictionaries keyed by each error's
 * target, either building a fresh dictionary or merging into an existing one.
 */
using System;
using CyveVia.Core.ViewModels.Base;
using MvvmValidation;

namespace CyveVia.Core.Extensions
{
    public static class ValidationResultExtension
    {
        /// <summary>
        /// Errors on the same target are joined with a newline, so errors A and B on Email give
        /// "A", newline, "B". A result with no errors yields an empty dictionary.
        /// </summary>
        public static ObservableDictionary<string, string> AsObservableDictionary(this ValidationResult result)
        {
            var d = new ObservableDictionary<string, string> ();
  
            foreach (var error in result.ErrorList)
            {
                var key = error.Target.ToString ();
                var value = error.ErrorText;
  
                if (d.ContainsKey (key))
                {
                    d [key] = d [key] + Environment.NewLine + value;
                }
                else {
                    d[key] = value;
                }
            }
  
            return d;
        }

        /// <summary>
        /// A null or empty d gets a fresh dictionary, and any other d is changed in place and
        /// returned. Each error overwrites its target's entry. removeOldValuesKey is removed only
        /// when the result has no errors.
        /// </summary>
        public static ObservableDictionary<string, string> AddToObservableDictionary(this ValidationResult result, ObservableDictionary<string, string> d, string removeOldValuesKey = null)
        {
            if (d is null || d.Count == 0)
            {
                return result.AsObservableDictionary();
            }

            var dict = d;

            if (result.ErrorList.Count == 0 && removeOldValuesKey != null && dict.ContainsKey(removeOldValuesKey))
            {
                dict.Remove(removeOldValuesKey);
            }
                
            foreach (var error in result.ErrorList)
            {
                var key = error.Target.ToString();
                var value = error.ErrorText;
  
                if (dict.ContainsKey(key))
                {
                    dict[key] = value;
                }
                else
                {
                    dict[key] = value;
                }
            }

            return dict;
        }
    }
}
