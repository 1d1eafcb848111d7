/*
 * Keeps a publish/subscribe hub in a single list of subscriptions guarded by _lock. Subscribe
 * wraps the action and filter in a typed Subscription, pairs it with a proxy, stores the pair and
 * returns a token. Unsubscribe removes entries by that token's identity. Publish takes a snapshot
 * of the matching entries under the lock and then delivers to them outside it, through each
 * entry's proxy, ignoring subscriber exceptions. PublishAsync runs the same Publish on the thread
 * pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.Messaging.TinyMessenger;

/// <summary>
/// Messenger hub: keeps subscriptions per message type and delivers each published message to the
/// subscriptions of its type (and of the types it derives from) whose filter accepts it.
/// </summary>
public sealed class TinyMessengerHub : ITinyMessengerHub
{
    /// <summary>
    /// Typed wrapper that holds the delivery action either strongly or weakly; only one of the two
    /// action fields is ever set.
    /// </summary>
    private sealed class Subscription<TMessage> : ITinyMessageSubscription where TMessage : class, ITinyMessage
    {
        private readonly Action<TMessage> _strongAction;
        /// <summary>
        /// With a weak reference the delegate can be garbage collected. Once it is, Action becomes
        /// null and ShouldAttemptDelivery skips this subscription.
        /// </summary>
        private readonly WeakReference _weakAction;
        private readonly Func<TMessage, bool> _filter;

        public Subscription(TinyMessageSubscriptionToken token, Action<TMessage> deliveryAction, Func<TMessage, bool> filter, bool useStrongReferences)
        {
            SubscriptionToken = token;
            _filter = filter;
            if (useStrongReferences)
                _strongAction = deliveryAction;
            else
                _weakAction = new WeakReference(deliveryAction);
        }

        public TinyMessageSubscriptionToken SubscriptionToken { get; }

        /// <summary>
        /// The weak target is read on every access, so the value can change from one call to the
        /// next once collection happens.
        /// </summary>
        private Action<TMessage> Action => _strongAction ?? _weakAction.Target as Action<TMessage>;

        public bool ShouldAttemptDelivery(ITinyMessage message)
        {
            // The type test comes first, so the filter only ever sees a TMessage. A message of a
            // derived type also matches a subscription to its base type. This runs inside Publish
            // while the hub lock is held.
            return message is TMessage typed && Action != null && _filter(typed);
        }

        public void Deliver(ITinyMessage message)
        {
            // Action is read again here; if the delegate was collected between the check and
            // delivery, nothing is invoked.
            if (message is TMessage typed)
                Action?.Invoke(typed);
        }
    }

    private sealed class SubscriptionItem
    {
        /// <summary>
        /// The proxy chosen at Subscribe time for this subscription, kept with it until it is
        /// removed.
        /// </summary>
        public ITinyMessageProxy Proxy { get; init; }
        public ITinyMessageSubscription Subscription { get; init; }
    }

    /// <summary>
    /// Guards every read and change of _subscriptions.
    /// </summary>
    private readonly object _lock = new object();
    private readonly List<SubscriptionItem> _subscriptions = new List<SubscriptionItem>();

    /// <summary>
    /// The shorter overloads fill in defaults: a filter that accepts everything, strong references
    /// and the default proxy.
    /// </summary>
    public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage
        => Subscribe(deliveryAction, _ => true, true, DefaultTinyMessageProxy.Instance);

    public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage
        => Subscribe(deliveryAction, _ => true, true, proxy);

    public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, bool useStrongReferences) where TMessage : class, ITinyMessage
        => Subscribe(deliveryAction, _ => true, useStrongReferences, DefaultTinyMessageProxy.Instance);

    public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, bool useStrongReferences, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage
        => Subscribe(deliveryAction, _ => true, useStrongReferences, proxy);

    public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter) where TMessage : class, ITinyMessage
        => Subscribe(deliveryAction, messageFilter, true, DefaultTinyMessageProxy.Instance);

    public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage
        => Subscribe(deliveryAction, messageFilter, true, proxy);

    public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, bool useStrongReferences) where TMessage : class, ITinyMessage
        => Subscribe(deliveryAction, messageFilter, useStrongReferences, DefaultTinyMessageProxy.Instance);

    public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, bool useStrongReferences, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage
    {
        if (deliveryAction == null)
            throw new ArgumentNullException(nameof(deliveryAction));
        if (messageFilter == null)
            throw new ArgumentNullException(nameof(messageFilter));
        if (proxy == null)
            throw new ArgumentNullException(nameof(proxy));

        // The token records this hub and the message type; Unsubscribe later matches on this very
        // instance.
        var token = new TinyMessageSubscriptionToken(this, typeof(TMessage));
        var subscription = new Subscription<TMessage>(token, deliveryAction, messageFilter, useStrongReferences);
        lock (_lock)
            _subscriptions.Add(new SubscriptionItem { Proxy = proxy, Subscription = subscription });
        return token;
    }

    public void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken) where TMessage : class, ITinyMessage
    {
        if (subscriptionToken == null)
            throw new ArgumentNullException(nameof(subscriptionToken));
        lock (_lock)
            _subscriptions.RemoveAll(x => ReferenceEquals(x.Subscription.SubscriptionToken, subscriptionToken));
    }

    public void Publish<TMessage>(TMessage message) where TMessage : class, ITinyMessage
    {
        if (message == null)
            throw new ArgumentNullException(nameof(message));

        List<SubscriptionItem> targets;
        lock (_lock)
            targets = _subscriptions.Where(x => x.Subscription.ShouldAttemptDelivery(message)).ToList();

        foreach (var item in targets)
        {
            try
            {
                // Gives the message and the subscription to the proxy, which carries out the
                // delivery.
                item.Proxy.Deliver(message, item.Subscription);
            }
            catch (Exception)
            {
                // A failing subscriber does not stop delivery to the others.
            }
        }
    }

    public void PublishAsync<TMessage>(TMessage message) where TMessage : class, ITinyMessage
        => PublishAsync(message, null);

    public void PublishAsync<TMessage>(TMessage message, AsyncCallback callback) where TMessage : class, ITinyMessage
    {
        // A null message throws inside the task rather than to the caller. Subscriber exceptions
        // are already swallowed by Publish.
        var task = Task.Run(() => Publish(message));
        if (callback != null)
            task.ContinueWith(t => callback(t));
    }
}
