/*
 * Immutable pair of caption and message text for an alert, both fixed at construction.
 */
namespace AlreTor.BLL.Messaging
{
    public class AlertMessageInfo
    {
        public string Caption { get; private set; }
        public string Message { get; private set; }

        public AlertMessageInfo(string caption, string message)
        {
            Caption = caption;
            Message = message;
        }
    }
}
