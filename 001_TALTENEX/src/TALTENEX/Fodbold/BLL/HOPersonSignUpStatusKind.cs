/*
 * Sign-up states a person can have, stored as fixed integer values.
 */
namespace TALTENEX.Fodbold.BLL
{
    public enum HOPersonSignUpStatusKind
    {
        Undefined = 0,
        Unsubscribed = 1,
        Subscribed = 2,
        Available = 3,
        Selected = 4,
    }
}
