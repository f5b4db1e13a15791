/*
 * Signs the user out and clears local state. If the service sign-out fails, the error is logged
 * and the cleanup still runs. The cleanup deletes the auth details, flags device registration for
 * the next login and clears the memory cache.
 */
using LanlaRia.Core;
using LanlaRia.Core.Services.Interfaces;
using System;
using System.Threading.Tasks;

namespace CyveVia.Core.Utils
{
    public static class CommonSignOut
    {

        public static async Task SignOut(IAuthenticationService authenticationService, IMemoryCacheService cacheService)
        {
            // Only the service sign-out is guarded, so an exception from DeleteAuthDetails or
            // Clear still reaches the caller.
            try
            {
                // sign out
                await authenticationService.SignOut();
            }
            catch (Exception ex)
            {
                Logs.Write("Problem performing signout - will continue to clear app data.", "CyveVia");
                Logs.Write(ex);
            }

            // remove auth details
            authenticationService.DeleteAuthDetails();

            // ensure device is registered if user logs back in
            SharedAppSettings.RequiresDeviceRegistration = true;

            // clear cache
            cacheService.Clear();
        }
    }
}
