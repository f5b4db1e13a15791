/*
 * Shared helpers for view models: input validation through a wrapper, a static table that maps
 * tags to view model types, text-counter strings and colours, and joining localized error
 * messages. Every view model builds its own instance, but the tag table is static and shared by
 * all of them.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Text;
using LanlaRia.Core.Services.Interfaces;
using ElsaRiaConsumer.Core.Utils;
using CyveVia.Core.Constants;
using CyveVia.Core.Resources;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmValidation;
using MvvmCross.UI;
using MvvmCross.IoC;
using MvvmCross;

namespace CyveVia.Core.ViewModels.Base
{
    public class BaseViewModelCommon : MvxNotifyPropertyChanged
    {
        IValidationWrapper _validationWrapper;

        /// <summary>
        /// Keys are stored in upper case, so lookups through GetViewModelForTag ignore case.
        /// </summary>
        public static Dictionary<string, Type> tagToViewModelMapping = new Dictionary<string, Type>();

        public ValidationHelper Validator { get { return _validationWrapper.Validator; } }

        ObservableDictionary<string, string> _errors;

        public ObservableDictionary<string, string> Errors
        {
            get { return _errors; }
            set
            {
                _errors = value;
                RaisePropertyChanged(() => Errors);
            }
        }

        public BaseViewModelCommon()
        {
            this._validationWrapper = new ValidationWrapper();
        }

        /// <summary>
        /// A null tag is skipped, and a tag already present in any letter case keeps the type it
        /// was first given.
        /// </summary>
        public static void CreateTagToViewModelMapping(string viewModelTag, Type instanceType)
        {
            if (viewModelTag != null && !tagToViewModelMapping.ContainsKey(viewModelTag.ToUpper()))
                tagToViewModelMapping.Add(viewModelTag.ToUpper(), instanceType);
        }

        public static Type GetViewModelForTag(string tag)
        {
            Type viewModelType = null;
            // A tag with no entry leaves the type null; a null tag throws at ToUpper.
            tagToViewModelMapping.TryGetValue(tag.ToUpper(), out viewModelType);
            return viewModelType;
        }

        public bool IsValidInput(IDialogService _dialogService, string defaultAlertMessage)
        {
            return this._validationWrapper.IsValidInput(_dialogService, defaultAlertMessage);
        }

        public string SetTextCount(int maxCount, int currentCount)
        {
          
            // For a limit of 100 with 40 used, this gives "60" followed by a space and the
            // upper-cased localized suffix; going over the limit gives a negative number.
            return (maxCount - currentCount).ToString() + " " + UiStrings.characters_left.ToUpper();
        }

        public MvxColor SetTextCountColor(int maxCount, int currentCount)
        {
            
            // Returns the alert colour only when exactly zero characters remain; both going over
            // the limit and having room left give grey.
            return (maxCount - currentCount) == 0 ? ViewConstants.ColorCarnation : ViewConstants.ColorLightGrey;
            
        }

        /// <summary>
        /// Each entry is a resource key, not display text. For keys A and B the result is the text
        /// for A, a newline, then the text for B, and an empty list returns an empty string.
        /// </summary>
        public string GetFormattedErrors(ResourceManager manager, List<string> errors)
        {
            string formattedError = "";
            bool isFirst = true;
            foreach(string errorString in errors)
            {
                string createdError = manager.GetString(errorString);
                if (isFirst)
                {
                    formattedError = createdError;
                    isFirst = false;
                }
                else
                {
                    formattedError = formattedError + "\n" + createdError;
                }
            }
            return formattedError;

        }
    }
}
