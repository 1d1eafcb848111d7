/*
 * Light or dark appearance of the app; Light is 0, the default.
 */
namespace AlreTor.BLL
{
    public enum VisualAppearance
    {
        Light,
        Dark
    }
}
