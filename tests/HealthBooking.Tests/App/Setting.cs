using System;

namespace HealthBooking.Tests.App
{
    /// <summary>A setting (environment variable) the stand-ins read, set for a span of a test and put back when disposed.</summary>
    sealed class Setting : IDisposable
    {
        readonly string name, old;

        public Setting(string name, string value)
        {
            this.name = name;
            old = Environment.GetEnvironmentVariable(name);
            Environment.SetEnvironmentVariable(name, value);
        }

        /// <summary>The phone's last known location at Lisbon's centre.</summary>
        public static Setting InLisbon() => new Setting("HEALTHBOOKING_LOCATION", "38.7223,-9.1393");

        public void Dispose() => Environment.SetEnvironmentVariable(name, old);
    }
}
