/*
 * Holds a web page type string plus an optional extra string that defaults to null when omitted.
 */
namespace TalbeTo.Core.ViewModels.Base.Shared
{
    public class HkWebModel
    {
        public string WebPageType { get; set; }
        public string OptionalString { get; set; }
        public HkWebModel(string webPageType,  string optionalString = null)
        {
            WebPageType = webPageType;
            OptionalString = optionalString;
        }
    }
}
