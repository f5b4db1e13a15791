/*
 * Reads an error reply whose "error" is either a plain string or a JSON object mapping field names
 * to message arrays, and turns it into text. GetErrorMessage picks one message; GetFormattedString
 * and GetErrors return it when present and otherwise gather every message from GetFieldErrors, as
 * one string or as a list.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace LanlaRia.Core.Models.User
{
    public partial class ErrorResponse
    {
        /// <summary>
        /// With Required.AllowNull the status key must be present, though its value may be null;
        /// Newtonsoft throws on a reply without it.
        /// </summary>
        [JsonProperty(PropertyName = "status", Required = Required.AllowNull)]
        public string Status { set; get; }

        [JsonProperty(PropertyName = "error")]
        public Object ErrorObject { set; get; }

        public string GetErrorMessage()
        {
            try
            {
                if (this.ErrorObject is string)
                {
                    return (string)this.ErrorObject;
                }

                // For example, {"email":["Email taken","Too long"]} gives "Email taken". An empty
                // object gives a default pair with a null array, so the next FirstOrDefault
                // throws. That throw, like one from a null ErrorObject, lands in the catch and
                // returns null.
                var firstObjectKeyValue = JsonConvert.DeserializeObject<Dictionary<string, string[]>>(this.ErrorObject.ToString()).FirstOrDefault();

                var firstObjectValue = firstObjectKeyValue.Value;

                var firstMessage = firstObjectValue.FirstOrDefault();

                // Return the error if it is not null.
                if (firstMessage != null)
                {
                    return firstMessage;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine($"Get error message failed" + exc);
                return null;
            }
        }

        public string GetFormattedString()
        {
            if (GetErrorMessage() != null)
            {
                return GetErrorMessage();
            }

            StringBuilder sb = new StringBuilder();

            var errors = GetFieldErrors();

            foreach (var fieldErrors in errors)
            {
                foreach (var fieldError in fieldErrors.Value)
                {
                    // Each message is prefixed with a newline, so a non-empty result starts with
                    // one; with no messages the result is an empty string.
                    sb.Append("\n" + fieldError);
                }
            }

            return sb.ToString();
        }

        public List<string> GetErrors()
        {
            List<string> result = new List<string>();

            if (this.GetErrorMessage() != null)
            {
                result.Add(this.GetErrorMessage());
            }
            else
            {
                var errors = GetFieldErrors();

                foreach (var fieldErrors in errors)
                {
                    foreach (var fieldError in fieldErrors.Value)
                    {
                        result.Add(fieldError);
                    }
                }
            }

            return result;
        }
    }
}
