using System;
using System.Linq;
using System.Threading.Tasks;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.Server;

namespace HealthBooking.Tests.Server
{
    /// <summary>
    /// One replacement server (stubs/Server) per test process, on a free loopback port; the
    /// settings HEALTHBOOKING_SERVER and HEALTHBOOKING_WEB point the shared layer at it.
    /// </summary>
    public static class TestServer
    {
        static readonly Lazy<string> started = new Lazy<string>(() =>
        {
            var app = ReplacementServer.Build("http://127.0.0.1:0");
            app.StartAsync().GetAwaiter().GetResult();
            var url = app.Urls.First().TrimEnd('/') + "/";
            Environment.SetEnvironmentVariable("HEALTHBOOKING_SERVER", url + "api/");
            Environment.SetEnvironmentVariable("HEALTHBOOKING_WEB", url);
            // As Stripe's stand-in: the server's billing answers unpaid again on each new phone (Phone.Start resets the host).
            Stubs.Host.OnReset += () => ReplacementServer.Pays = false;
            return url;
        });

        /// <summary>Starts the server on first use; returns its base url, e.g. http://127.0.0.1:PORT/.</summary>
        public static string EnsureStarted() => started.Value;

        /// <summary>A call of the shared layer: what its handler is given, the answer or the error.</summary>
        public static async Task<(T result, RequestError error)> Call<T>(Action<RequestHandler<T>> call)
        {
            var done = new TaskCompletionSource<(T, RequestError)>(TaskCreationOptions.RunContinuationsAsynchronously);
            call(new RequestHandler<T>(r => done.TrySetResult((r, null)), e => done.TrySetResult((default, e))));
            return await done.Task.WaitAsync(TimeSpan.FromSeconds(30));
        }

        /// <summary>A call of the shared layer that must answer; an error fails the test.</summary>
        public static async Task<T> Ok<T>(Action<RequestHandler<T>> call)
        {
            var (result, error) = await Call(call);
            Xunit.Assert.True(error == null, error == null ? null : error.ErrorCode + " " + error.Message);
            return result;
        }
    }
}
