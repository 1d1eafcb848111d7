// Plain stand-in (stubs/) for Essentials' permissions (its net10.0 build only throws off the device): the stand-in device
// has granted the app no runtime permission and has no user to ask, so every status is Denied.
using System.Threading.Tasks;

namespace Microsoft.Maui.ApplicationModel
{
    public enum PermissionStatus { Unknown = 0, Denied = 1, Disabled = 2, Granted = 3, Restricted = 4, Limited = 5 }

    public static partial class Permissions
    {
        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new()
            => new TPermission().CheckStatusAsync();

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new()
            => new TPermission().RequestAsync();

        public abstract partial class BasePermission
        {
            public virtual Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(PermissionStatus.Denied);

            public virtual Task<PermissionStatus> RequestAsync() => Task.FromResult(PermissionStatus.Denied);
        }

        public partial class LocationWhenInUse : BasePermission { }
    }
}
