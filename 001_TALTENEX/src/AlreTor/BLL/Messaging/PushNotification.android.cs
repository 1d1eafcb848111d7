/*
 * Android push notification built from an FCMMessage: the constructor keeps the payload and copies
 * its body and title into the alert fields that Process shows.
 */
using Android.OS;
using AlreTor.BLL.RxUI;

namespace AlreTor.BLL.Messaging
{
    public class AndroidNotification : PushNotification
    {
		private FCMMessage payload;

		public FCMMessage Payload
        {
			get
            {
				return payload;
            }
        }


		public AndroidNotification(FCMMessage payload)  
		{
			this.payload = payload;
			AlertMessage = payload.NotificationBody;
			AlertTitle = payload.NotificationTitle;
        }
    }
}
