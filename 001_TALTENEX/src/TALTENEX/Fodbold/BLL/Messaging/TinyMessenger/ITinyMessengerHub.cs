using System;

namespace TALTENEX.Fodbold.BLL.Messaging.TinyMessenger;

/// <summary>
/// Messenger hub responsible for taking subscriptions/publications to "messages".
/// </summary>
public interface ITinyMessengerHub
{
    /// <summary>
    /// Subscribe to a message type with the given destination and delivery action.
    /// </summary>
    /// <typeparam name="TMessage">Type of message.</typeparam>
    /// <param name="deliveryAction">Delivery action.</param>
    /// <returns>TinyMessageSubscription used to unsubscribing.</returns>
    TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage;

    /// <summary>
    /// Subscribe to a message type with the given destination and delivery action using the specified proxy.
    /// </summary>
    /// <typeparam name="TMessage">Type of message.</typeparam>
    /// <param name="deliveryAction">Delivery action.</param>
    /// <param name="proxy">Proxy to use when delivering the messages.</param>
    /// <returns>TinyMessageSubscription used to unsubscribing.</returns>
    TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage;

    /// <summary>
    /// Subscribe to a message type with the given destination and delivery action with the given strong reference setting.
    /// </summary>
    /// <typeparam name="TMessage">Type of message.</typeparam>
    /// <param name="deliveryAction">Delivery action.</param>
    /// <param name="useStrongReferences">
    /// If true, the hub will maintain a strong reference to deliveryAction. Otherwise, a
    /// weak referenced will be kept.
    /// </param>
    /// <returns>TinyMessageSubscription used to unsubscribing.</returns>
    TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, bool useStrongReferences) where TMessage : class, ITinyMessage;

    /// <summary>
    /// Subscribe to a message type with the given destination and delivery action with the given strong reference setting.
    /// </summary>
    /// <typeparam name="TMessage">Type of message.</typeparam>
    /// <param name="deliveryAction">Delivery action.</param>
    /// <param name="useStrongReferences">
    /// If true, the hub will maintain a strong reference to deliveryAction. Otherwise, a
    /// weak referenced will be kept.
    /// </param>
    /// <param name="proxy">Proxy to use when delivering the messages.</param>
    /// <returns>TinyMessageSubscription used to unsubscribing.</returns>
    TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, bool useStrongReferences, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage;

    /// <summary>
    /// Subscribe to a message type with the given destination and delivery action with the specified filter.
    /// </summary>
    /// <typeparam name="TMessage">Type of message.</typeparam>
    /// <param name="deliveryAction">Delivery action.</param>
    /// <param name="messageFilter">Filter function.</param>
    /// <returns>TinyMessageSubscription used to unsubscribing.</returns>
    TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter) where TMessage : class, ITinyMessage;

    /// <summary>
    /// Subscribe to a message type with the given destination and delivery action with the specified filter and using the specified proxy.
    /// </summary>
    /// <typeparam name="TMessage">Type of message.</typeparam>
    /// <param name="deliveryAction">Delivery action.</param>
    /// <param name="messageFilter">Filter function.</param>
    /// <param name="proxy">Proxy to use when delivering the messages.</param>
    /// <returns>TinyMessageSubscription used to unsubscribing.</returns>
    TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage;

    /// <summary>
    /// Subscribe to a message type with the given destination and delivery action with the specified filter and strong reference setting.
    /// </summary>
    /// <typeparam name="TMessage">Type of message.</typeparam>
    /// <param name="deliveryAction">Delivery action.</param>
    /// <param name="messageFilter">Filter function.</param>
    /// <param name="useStrongReferences">
    /// If true, the hub will maintain a strong reference to deliveryAction. Otherwise, a
    /// weak referenced will be kept.
    /// </param>
    /// <returns>TinyMessageSubscription used to unsubscribing.</returns>
    TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, bool useStrongReferences) where TMessage : class, ITinyMessage;

    /// <summary>
    /// Subscribe to a message type with the given destination and delivery action with the specified filter and strong reference setting.
    /// </summary>
    /// <typeparam name="TMessage">Type of message.</typeparam>
    /// <param name="deliveryAction">Delivery action.</param>
    /// <param name="messageFilter">Filter function.</param>
    /// <param name="useStrongReferences">
    /// If true, the hub will maintain a strong reference to deliveryAction. Otherwise, a
    /// weak referenced will be kept.
    /// </param>
    /// <param name="proxy">Proxy to use when delivering the messages.</param>
    /// <returns>TinyMessageSubscription used to unsubscribing.</returns>
    TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, bool useStrongReferences, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage;

    /// <summary>
    /// Unsubscribe from a particular message type.
    /// 
    /// Does not throw an exception if the subscription is not found.
    /// </summary>
    /// <typeparam name="TMessage">Type of message.</typeparam>
    /// <param name="subscriptionToken">Subscription token received from Subscribe.</param>
    void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken) where TMessage : class, ITinyMessage;

    /// <summary>
    /// Publish a message to any subscribers
    /// </summary>
    /// <typeparam name="TMessage">Type of message.</typeparam>
    /// <param name="message">Message to deliver.</param>
    void Publish<TMessage>(TMessage message) where TMessage : class, ITinyMessage;

    /// <summary>
    /// Publish a message to any subscribers asynchronously
    /// </summary>
    /// <typeparam name="TMessage">Type of message.</typeparam>
    /// <param name="message">Message to deliver.</param>
    void PublishAsync<TMessage>(TMessage message) where TMessage : class, ITinyMessage;

    /// <summary>
    /// Publish a message to any subscribers asynchronously
    /// </summary>
    /// <typeparam name="TMessage">Type of message.</typeparam>
    /// <param name="message">Message to deliver.</param>
    /// <param name="callback">Method to be executed when processing completed.</param>
    void PublishAsync<TMessage>(TMessage message, AsyncCallback callback) where TMessage : class, ITinyMessage;
}
