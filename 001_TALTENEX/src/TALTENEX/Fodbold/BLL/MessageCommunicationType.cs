namespace TALTENEX.Fodbold.BLL
{
    /// <summary>
    /// The ways a notification setting can reach the user, by the service's CommunicationId.
    /// </summary>
    public static class MessageCommunicationType
    {
        public enum Enum
        {
            SMS = 1,
            Mail = 2,
            SecondaryEmail = 4
        }
    }
}
