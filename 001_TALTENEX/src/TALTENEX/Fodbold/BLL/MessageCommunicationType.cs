namespace TALTENEX.Fodbold.BLL;

/// <summary>
/// The channels a notification setting is sent through, by the service's communication id.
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
