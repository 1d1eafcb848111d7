namespace TALTENEX.Fodbold.BLL.Messaging.TinyMessenger
{
    /// <summary>
    /// 'Tiny' Messenger
    /// 
    /// A simple messenger/event aggregator that allows message interaction between loosely coupled components
    /// </summary>
    public interface ITinyMessageSubscription
    {
        TinyMessageSubscriptionToken SubscriptionToken { get; }

        /// <summary>
        /// Used as a filter that decides whether Deliver is attempted for this message.
        /// </summary>
        bool ShouldAttemptDelivery(ITinyMessage message);

        /// <summary>
        /// Delivery is a separate step from the ShouldAttemptDelivery check.
        /// </summary>
        void Deliver(ITinyMessage message);
    }
}
