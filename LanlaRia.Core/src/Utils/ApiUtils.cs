using System;
using System.Threading.Tasks;
using LanlaRia.Core.Constants;
using LanlaRia.Core.Models;

namespace LanlaRia.Core.Utils
{
    public static class ApiUtils
    {
        /// <summary>
        /// Awaits the call and returns its envelope as is; the status is left to the caller.
        /// </summary>
        public static async Task<DefaultResponseData<T>> GetApiResponse<T>(Func<Task<DefaultResponseData<T>>> apiCall)
        {
            return await apiCall();
        }

        /// <summary>
        /// Returns an OK response; any other status becomes an exception, as in the services.
        /// </summary>
        internal static DefaultResponseData<T> CheckStatus<T>(DefaultResponseData<T> result)
        {
            CheckStatus(result.Status);
            return result;
        }

        internal static void CheckStatus(string status)
        {
            if (status != ResponseStatus.STATUS_OK)
            {
                throw new Exception("Invalid response status " + status);
            }
        }
    }
}
