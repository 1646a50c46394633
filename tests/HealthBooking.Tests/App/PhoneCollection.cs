using Xunit;

namespace HealthBooking.Tests.App
{
    /// <summary>
    /// The stand-in host is one phone per process (its activity stack is static): every test that drives
    /// the app through Stubs.Device.Phone carries [Collection("Phone")], so those tests run one at a time.
    /// </summary>
    [CollectionDefinition("Phone", DisableParallelization = true)]
    public class PhoneCollection { }
}
