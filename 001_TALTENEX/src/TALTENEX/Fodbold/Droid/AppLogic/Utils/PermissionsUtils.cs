/*
 * Holds one static flag, DidInitBasePermissions, shared process-wide and settable by any caller.
 */
namespace TALTENEX.Fodbold.Droid.AppLogic.Utils
{
    public static class PermissionsUtils
    {
        public static bool DidInitBasePermissions { get; set; }
    }
}
