/*
 * Looks up a user id for a given consumer or pro id through the user service and keeps it in
 * ResolvedUserId. A call that does not return an OK status leaves the field as it was, so it may
 * still hold null or an earlier value.
 */
using System;
using MvvmCross.ViewModels;
using LanlaRia.Core.Services.Interfaces;
using LanlaRia.Core.Models.User;
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Constants;

namespace CyveVia.Core.ViewModels.Base
{
    public class BaseViewModelChatHelper : MvxNotifyPropertyChanged
    {
        private readonly IUserService _userService;

        public String ResolvedUserId;
        /// <summary>
        /// Starts true and is not changed here.
        /// </summary>
        public bool CanClickChatButton = true;

        public BaseViewModelChatHelper(IUserService userService)
        {
            this._userService = userService;
        }

        /// <summary>
        /// isPro picks the pro lookup; the default value false picks the consumer lookup.
        /// </summary>
        public async Task SetUserIdFor(string consumerOrProId, bool isPro = false)
        {
            if (isPro)
            {
                DefaultResponseData<GetUserIdResponseData> getUserIdResult =  await this._userService.GetUserIdForPro(consumerOrProId);
                // Only an OK status updates the id; any other status is ignored without an error.
                if(getUserIdResult.Status == ResponseStatus.STATUS_OK)
                {
                    this.ResolvedUserId = getUserIdResult.Message.UserId;
                }
            }
            else
            {
                DefaultResponseData<GetUserIdResponseData> getUserIdResult = await this._userService.GetUserIdForConsumer(consumerOrProId);
                if (getUserIdResult.Status == ResponseStatus.STATUS_OK)
                {
                    this.ResolvedUserId = getUserIdResult.Message.UserId;
                }
            }

        }

    }
   

 
}
