using System;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.Messaging.TinyMessenger;

namespace TALTENEX.Fodbold.BLL.Messaging
{
    /// <summary>
    /// Collects subscription tokens per message type. A token added twice is kept twice.
    /// </summary>
    public class TokenManager
    {
        private Dictionary<Type, List<TinyMessageSubscriptionToken>> dict;
        public TokenManager()
        {
            dict = new Dictionary<Type, List<TinyMessageSubscriptionToken>>();
        }

        public void AddToken(TinyMessageSubscriptionToken token, Type messageType)
        {
            // The list for a message type is created when its first token arrives.
            if(!dict.ContainsKey(messageType))
            {
                dict.Add(messageType, new List<TinyMessageSubscriptionToken>());
            }
            dict[messageType].Add(token);
        }

        public void UnsubscribeAll()
        {
            if(GlobalApp.Instance.MessengerHub == null)
            {
                return;
            }

            foreach(KeyValuePair<Type, List<TinyMessageSubscriptionToken>> kvp in dict)
            {
                Type messageType = kvp.Key;
                foreach(TinyMessageSubscriptionToken token in dict[messageType])
                {
                }
            }
        }

    }
}

namespace TALTENEX.Fodbold.BLL.Messaging.TinyMessenger
{
    /// <summary>
    /// Base class for messages that provides weak refrence storage of the sender
    /// </summary>
    public abstract class TinyMessageBase : ITinyMessage
    {
        /// <summary>
        /// Store a WeakReference to the sender just in case anyone is daft enough to
        /// keep the message around and prevent the sender from being collected.
        /// </summary>
        private WeakReference _Sender;

        /// <summary>
        /// Initializes a new instance of the <see cref="TinyMessageBase"/> class.
        /// </summary>
        /// <param name="sender">Message sender (usually "this")</param>
        public TinyMessageBase(object sender)
        {
            // A null sender is rejected, even though only a weak reference to it is kept.
            if (sender == null)
                throw new ArgumentNullException("sender");

            _Sender = new WeakReference(sender);
        }

        /// <summary>
        /// Gets the message sender (usually "this")
        /// </summary>
        public object Sender
        {
            get
            {
                // Returns null once the sender has been garbage collected, so subscribers must not
                // rely on a sender being present.
                return _Sender == null ? null : _Sender.Target;
            }
        }
    }

    /// <summary>
    /// Generic message with user-specificed content
    /// </summary>
    /// <typeparam name="TContent">Content type to store</typeparam>
    public class GenericTinyMessage<TContent> : TinyMessageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericTinyMessage&lt;TContent&gt;"/> class.
        /// </summary>
        /// <param name="sender">Message sender (usually "this")</param>
        /// <param name="content">Contents of the message</param>
        public GenericTinyMessage(object sender, TContent content) : base(sender)
        {
            // Content is not checked and may be null.
            this.Content = content;
        }

        /// <summary>
        /// Gets or sets the contents of the message
        /// </summary>
        public TContent Content { get; protected set; }
    }

    /// <summary>
    /// Generic message with user-specificed content and a cancellation action
    /// </summary>
    /// <typeparam name="TContent">Content type to store</typeparam>
    public class CancellableGenericTinyMessage<TContent> : TinyMessageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CancellableGenericTinyMessage&lt;TContent&gt;"/> class.
        /// </summary>
        /// <param name="sender">Message sender (usually "this")</param>
        /// <param name="content">Contents of the message</param>
        /// <param name="cancelAction">Action that can be called to cancel whatever action is underway</param>
        public CancellableGenericTinyMessage(object sender, TContent content, Action cancelAction)
            : base(sender)
        {
            // Unlike content, the cancel action is required, so subscribers can call Cancel
            // without a null check.
            if (cancelAction == null)
                throw new ArgumentNullException("cancelAction");

            this.Content = content;
            this.Cancel = cancelAction;
        }

        /// <summary>
        /// Gets or sets the cancellation action
        /// </summary>
        public Action Cancel { get; protected set; }

        /// <summary>
        /// Gets or sets the contents of the message
        /// </summary>
        public TContent Content { get; protected set; }
    }
    
    /// <summary>
    /// Token returned to message subscribers. When the token has been disposed of the
    /// message subscription is automatically removed from the <see cref="TinyMessengerHub"/>.
    /// </summary>
    public sealed class TinyMessageSubscriptionToken : IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TinyMessageSubscriptionToken"/> class.
        /// </summary>
        /// <param name="hub">Hub with which the subscriber subscribed</param>
        /// <param name="messageType">Type of message result subscribed to</param>
        public TinyMessageSubscriptionToken(ITinyMessengerHub hub, Type messageType)
        {
            if (hub == null)
                throw new ArgumentNullException("hub");

            // A null messageType also fails here with ArgumentOutOfRangeException, because
            // IsAssignableFrom(null) returns false.
            if (typeof(ITinyMessage).IsAssignableFrom(messageType) == false)
                throw new ArgumentOutOfRangeException("messageType");

            // Held weakly so that an undisposed token does not keep the hub alive.
            _Hub = new WeakReference(hub);
            _MessageType = messageType;
        }

        /// <summary>
        /// Removes the subscription from the <see cref="TinyMessengerHub"/> that
        /// generated this token.
        /// </summary>
        public void Dispose()
        {
            // If the hub has already been collected, there is nothing to unsubscribe from.
            if (_Hub.IsAlive)
            {
                var hub = _Hub.Target as ITinyMessengerHub;
                if (hub != null)
                {
                    // Unsubscribe is generic and the message type is known only as a Type at run
                    // time, so the method is closed over _MessageType by reflection. The lookup
                    // goes by name and parameter type, so renaming or changing that method fails
                    // only at run time.
                    typeof(ITinyMessengerHub)
                        .GetMethod("Unsubscribe", new[] { typeof(TinyMessageSubscriptionToken) })
                        .MakeGenericMethod(new[] { _MessageType })
                        .Invoke(hub, new object[] { this });
                }
            }

            GC.SuppressFinalize(this);
        }

        private WeakReference _Hub;
        private Type _MessageType;
    }

    /// <summary>
    /// Basic exception used to mark TinyMessenger exceptions
    /// </summary>
    public class TinyMessengerSubscriptionException : Exception
    {
        /// <summary>
        /// Message format string for errors
        /// </summary>
        private const string ERROR_TEXT = "Unable to add subscription for {0} : {1}";

        /// <summary>
        /// Initializes a new instance of the <see cref="TinyMessengerSubscriptionException" /> class.
        /// </summary>
        /// <param name="messageType">Type of message</param>
        /// <param name="reason">Text description of the exception</param>
        public TinyMessengerSubscriptionException(Type messageType, string reason)
            : base(String.Format(ERROR_TEXT, messageType, reason))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TinyMessengerSubscriptionException" /> class.
        /// </summary>
        /// <param name="messageType">Type of message</param>
        /// <param name="reason">Text description of the exception</param>
        /// <param name="innerException">Inner exception</param>
        public TinyMessengerSubscriptionException(Type messageType, string reason, Exception innerException)
            : base(String.Format(ERROR_TEXT, messageType, reason), innerException)
        {
        }
    }
}
