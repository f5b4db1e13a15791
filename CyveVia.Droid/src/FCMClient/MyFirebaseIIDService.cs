using Android.App;
using Android.Content;
using Android.Util;
using Android.OS;
using Firebase.Iid;
using Firebase.Messaging;
using Android.Support.V4.App;
namespace FCMClient
{
	[Service]
	[IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
	public class MyFirebaseIIDService : FirebaseInstanceIdService
	{
		const string TAG = "MyFirebaseIIDService";

		public override void OnTokenRefresh()
		{
			// The token can be null before registration completes, so it is checked before
			// sending.
			var refreshedToken = FirebaseInstanceId.Instance.Token;
			SendRegistrationToServer(refreshedToken);
		}

		void SendRegistrationToServer(string token)
		{
			CyveVia.Core.Logs.Write("Device Token Received - " + token, "CyveVia");
			// Null or empty tokens are skipped, so neither the backend nor the chat service gets
			// an empty registration.
			if(!string.IsNullOrEmpty(token))
			{
                var globalService = MvvmCross.Mvx.IoCProvider.Resolve<LanlaRia.Core.Services.Interfaces.IGlobalService>();
				globalService.SaveDeviceInfo(token);
                ralveza.Android.ChatContext.Instance.RegisterPushToken(token);
			}
		}
	}
}
