namespace TALTENEX.Fodbold.BLL.Messaging.TinyMessenger{
    /// <summary>
    /// 'Tiny' Messenger
    /// 
    /// A simple messenger/event aggregator that allows message interaction between loosely coupled components
    /// </summary>
    public interface ITinyMessage
    {
        /// <summary>
        /// Every message must expose the object that published it.
        /// </summary>
        object Sender { get; }
    }
}
