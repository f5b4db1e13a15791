/*
 * Turns app links whose URL matches the scheme pattern in the assembly attribute into MvvmCross
 * navigation requests. BuildViewModelRequest first checks stored authentication. Without it, every
 * link lands on SignUpLandingViewModel and the link's data is dropped. With it, ResolveModelView
 * picks the target type from the last path segment, and FormatQueryParamsAsJson packs the query
 * into a JSON string under the "data" bundle key. Both helpers parse the URL independently, and
 * the query parsing itself lives in GetQueryStringParameters.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Services.Interfaces;
using TalbeTo.Core.ViewModels.Base;
using CyveVia.Core.ViewModels.Base;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

[assembly: MvxNavigation(typeof(TalbeTo.Core.ViewModels.DeepLinkRoutingFacade), @"^talbetoapp://deeplink\.example/")]

namespace TalbeTo.Core.ViewModels
{
    public class DeepLinkRoutingFacade : IMvxNavigationFacade
    {
        public static string FormatQueryParamsAsJson(string url)
        {
            // new Uri throws UriFormatException for a relative or malformed string, so callers
            // must pass an absolute URL. Example: a query of a=1;b=2 yields the JSON
            // {"a":"1","b":"2"}, with every value kept as a string.
            var urlObj = new Uri(url);
            var urlParams = GetQueryStringParameters(urlObj);
            return JsonConvert.SerializeObject(urlParams);
        }

        public Task<MvxViewModelRequest> BuildViewModelRequest(string url, IDictionary<string, string> currentParameters)
        {
            // Resolved from the container on every call, so the check reflects the authentication
            // state at the moment the link is handled.
            var _authenticationService = Mvx.IoCProvider.Resolve<IAuthenticationService>();
            if (_authenticationService.HasAuthDetails())
            {
                var urlData = FormatQueryParamsAsJson(url);
                // The URL is parsed a second time here; a null type comes back when the link has
                // no path.
                var viewModelType = ResolveModelView(new Uri(url));
                // The link data is attached, for the landing screen only once its full set of tabs
                // exists, so tabs can read it.
                if (viewModelType != typeof(LandingViewModel) || ViewModelLocator.LandingViewModel?.TabViewModels?.Count >
                    0 && ViewModelLocator.LandingViewModel?.TabViewModels?.Count ==
                    LandingViewModel.TabViewModelTypes.Count)
                {
                    currentParameters.Add("data", urlData);
                }

                // currentParameters is wrapped as it is, so any entries the navigation layer
                // passed in travel alongside "data".
                return Task.FromResult(new MvxViewModelRequest(viewModelType, new MvxBundle(currentParameters), null));

            }
            else
            {
                // Unauthenticated users go to sign-up with an empty bundle; neither the resolved
                // target nor the query data is carried over.
                var mvxViewModelRequestPendingRouting = new MvxViewModelRequest(typeof(SignUpLandingViewModel),
                    new MvxBundle(), null);
                return Task.FromResult(mvxViewModelRequestPendingRouting);
            }
        }

        /// <summary>
        /// Pairs are split on ';' not '&amp;'; a pair without '=' is skipped, a repeated
        /// name keeps its last value, and extra '=' parts after the first value are dropped.
        /// </summary>
        public static Dictionary<string, object> GetQueryStringParameters(Uri urlObj)
        {
            var toReturn = new Dictionary<string, object>();

            // SafeUnescaped decodes percent-escapes except those that would change the query's
            // structure; a URL with no query gives an empty string, which skips parsing.
            var urlParams = urlObj.GetComponents(UriComponents.Query, UriFormat.SafeUnescaped);

            if (urlParams.Trim().Length > 0)
            {

                var paramPairsList = urlObj.GetComponents(UriComponents.Query, UriFormat.SafeUnescaped).Split(';');

                foreach (var paramPairObj in paramPairsList)
                {
                    // Example: "a=1;b;c=2=3;a=4" gives a→"4" and c→"2", while "b" has no '=' and
                    // is skipped.
                    var paramNameValueArr = paramPairObj.Split('=');
                    if (paramNameValueArr.Length < 2)
                    {
                        continue;
                    }
                    toReturn[paramNameValueArr[0]] = paramNameValueArr[1];
                }
            }

            return toReturn;
        }

        public Type ResolveModelView(Uri urlObj)
        {
            var path = urlObj.GetComponents(UriComponents.Path, UriFormat.SafeUnescaped);

            if (path.Length > 0)
            {
                var slashIndex = path.LastIndexOf('/');

                string viewModelName = null;

                // A trailing slash leaves an empty tag after the last '/', and that empty string
                // is passed on unchanged.
                if (slashIndex != -1)
                {
                    viewModelName = path.Substring(slashIndex + 1);

                }
                else
                {
                    viewModelName = path;
                }

                return BaseViewModelCommon.GetViewModelForTag(viewModelName);
            }

            return null;
        }
    }
}
