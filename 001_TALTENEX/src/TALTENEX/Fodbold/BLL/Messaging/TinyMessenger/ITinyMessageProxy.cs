namespace TALTENEX.Fodbold.BLL.Messaging.TinyMessenger {

    /// <summary>
    /// 'Tiny' Messenger
    /// 
    /// A simple messenger/event aggregator that allows message interaction between loosely coupled components
    /// </summary>
    public interface ITinyMessageProxy {

        /// <summary>
        /// A proxy receives the message and its subscription and decides how to invoke delivery.
        /// </summary>
        void Deliver(ITinyMessage message, ITinyMessageSubscription subscription);

    }

}
