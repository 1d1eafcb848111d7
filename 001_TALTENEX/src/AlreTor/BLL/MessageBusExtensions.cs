using ReactiveUI;

namespace AlreTor.BLL
{
    public static class MessageBusExtensions
    {
        /// <summary>
        /// Sends message on the app's message bus (MessageBus.Current) under contract; listeners
        /// of T (the static type here) with the same contract get it.
        /// </summary>
        public static void SendMessage<T>(this T message, string contract = null)
        {
            MessageBus.Current.SendMessage(message, contract);
        }
    }
}
