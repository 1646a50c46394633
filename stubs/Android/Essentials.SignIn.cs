// Stand-in for Xamarin.Essentials' exceptions that the app catches around Geolocation and PhoneDialer
// (the stand-ins of those features never throw them: the device has the features and grants the permissions).
using System;

namespace Xamarin.Essentials
{
    public partial class FeatureNotSupportedException : NotSupportedException { public FeatureNotSupportedException(string message) : base(message) { } }
    public partial class FeatureNotEnabledException : InvalidOperationException { public FeatureNotEnabledException(string message) : base(message) { } }
    public partial class PermissionException : UnauthorizedAccessException { public PermissionException(string message) : base(message) { } }
}
