/*
 * Base push notification that records its creation time and shows its alert message at most once.
 * The static factories wrap an FCMMessage in an AndroidNotification, and Process raises an alert
 * dialog through RxInteraction with a localized Ok button.
 */
using System;
using System.Collections.Generic;
using AlreTor.BLL.Localization;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.Media;

namespace AlreTor.BLL.Messaging
{
    public class InteractiveAction
    {
        public InteractiveAction()
        {
        }
    }

    public class PushNotification
    {
        public DateTime Received { get; private set; }
        public bool Processed { get; protected set; }
        public string AlertTitle { get; protected set; }
        public string AlertMessage { get; protected set; }
        public MediaAttachment Attachment { get; protected set; }
        public List<InteractiveAction> InteractiveActions { get; protected set; }

        public PushNotification()
        {
            Received = DateTime.Now;
        }

        /// <summary>
        /// Both factories build the same AndroidNotification, so which one is called does not
        /// change the result.
        /// </summary>
        public static AndroidNotification FromFCM(FCMMessage payload)
        {
            return new AndroidNotification(payload);
        }

        public static AndroidNotification FromUrbanAirship(FCMMessage payload)
        {
            return new AndroidNotification(payload);
        }

        public virtual void Process()
        {
            // Processed is set even when nothing is shown, so a message without visible characters
            // still marks the notification as done and no later call displays it.
            if (!Processed && AlertMessage.HasVisibleCharacters())
            {
                RxInteraction.Command.ShowAlertDialog(AlertMessage, AlertTitle, LocalizationHelper.SharedInstance.Ok);
            }

            Processed = true;
        }
    }
}
