/*
 * Hands each message straight to the subscription's own Deliver method, using one shared instance
 * built in the static constructor, and the private constructor keeps other code from making more.
 */
namespace TALTENEX.Fodbold.BLL.Messaging.TinyMessenger
{
    public sealed class DefaultTinyMessageProxy : ITinyMessageProxy
    {
        static readonly DefaultTinyMessageProxy _Instance;

        static DefaultTinyMessageProxy()
        {
            _Instance = new DefaultTinyMessageProxy();
        }

        public static DefaultTinyMessageProxy Instance
        {
            get { return _Instance; }
        }

        DefaultTinyMessageProxy()
        {
		}


        public void Deliver(ITinyMessage message, ITinyMessageSubscription subscription)
        {
            subscription.Deliver(message);
        }
    }
}
