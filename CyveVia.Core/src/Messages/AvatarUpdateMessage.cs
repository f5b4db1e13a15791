/*
 * A messenger message that reports how an avatar update turned out. It carries a success flag, a
 * text message and, when the caller supplies one, the signed-URL upload response, which is null
 * otherwise.
 */
using LanlaRia.Core.Models.MediaStorage;
using LanlaRia.Core.Services.Interfaces;
using CyveVia.Core.ViewModels;
using MvvmCross.Plugin.Messenger;
using CyveVia.Core.Extensions;

namespace CyveVia.Core.Messages
{
    public class AvatarUpdateMessage : MvxMessage
    {
        public bool Success { get; }
        public string Message { get; }
        public SignedUrlResponseData UploadResponse { get; }

        public AvatarUpdateMessage(object sender, string message, bool success, SignedUrlResponseData uploadResponse = null) : base(sender)
        {
            Message = message;
            Success = success;
            UploadResponse = uploadResponse;
        }

 
    }
}
