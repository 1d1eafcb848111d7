// Queues layout constraints under a string key, read as key.Queue(...).
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.MessageCenter
{
    public static class ConstraintQueueExtensions
    {
        public static void Queue(this string key, params ANLayoutConstraint[] constraints)
            => ANLayoutConstraints.Queue(key, constraints);
    }
}
