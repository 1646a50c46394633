// Stand-in for the Plugin.Permissions library (pre-v6 API) that 001's PermissionUtils calls.
// Runtime permissions are a host feature: as the host's own requests, the user allows what is asked (Location is
// the fine and coarse location permissions) unless HEALTHBOOKING_DENY_PERMISSIONS names it (Host.Denied).
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;
using Stubs;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Unknown, Location }

    public enum PermissionStatus { Denied, Granted, Unknown }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);
        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new HostPermissions();

        class HostPermissions : IPermissions
        {
            static string[] Names(Permission p) => p == Permission.Location ? [Android.Manifest.Permission.AccessFineLocation, Android.Manifest.Permission.AccessCoarseLocation] : [];

            public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) =>
                Task.FromResult(Names(permission).All(Host.Granted.Contains) ? PermissionStatus.Granted : PermissionStatus.Denied);

            public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions) =>
                Task.FromResult(permissions.ToDictionary(p => p, p =>
                {
                    if (Names(p).Any(Host.Denied.Contains)) return PermissionStatus.Denied;
                    Host.Granted.UnionWith(Names(p));
                    return PermissionStatus.Granted;
                }));
        }
    }
}
