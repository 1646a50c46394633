/*
 * Checks how BaseEntityBroker turns HTTP replies into data or a RequestError. It uses an
 * HttpListener on a free loopback port, one per test instance. Each test gives Answer a broker
 * call and the status and body to send back. Answer serves that one request and returns the error,
 * or null after checking the data was "ok".
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Brokerage.Base;
using Xunit;

namespace HealthBooking.Tests.Shared
{
    /// <summary>
    /// BaseEntityBroker against a listener on loopback that answers each request with the status
    /// and body the test gives.
    /// </summary>
    public class BrokerTests : IDisposable
    {
        /// <summary>
        /// The relative url is empty, and each test passes the listener's full url.
        /// </summary>
        class Broker : BaseEntityBroker
        {
            protected override BrokerEntity BrokerEntity => BrokerEntity.Common;
            protected override string EntityRelativeUrl => string.Empty;
            public Task<string> Post(string url) => postWithJSON<object, string>(url, new { });
            public Task<string> Get(string url) => getFromJSON<string>(url);
        }

        readonly HttpListener listener = new HttpListener();
        readonly string url;

        public BrokerTests()
        {
            // Port 0 makes the OS pick a free port. The probe only reads that number and is
            // stopped before the HttpListener registers the port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(url);
            listener.Start();
        }

        public void Dispose() => listener.Close();

        async Task<RequestError> Answer(Func<Task<string>> call, int status, string body)
        {
            // The request must be started first. Awaiting the context before sending it would wait
            // forever.
            var pending = call();
            var context = await listener.GetContextAsync();
            context.Response.StatusCode = status;
            var bytes = Encoding.UTF8.GetBytes(body);
            await context.Response.OutputStream.WriteAsync(bytes);
            // Closing the response sends it, so the pending broker call can read the reply.
            context.Response.Close();
            try
            {
                Assert.Equal("ok", await pending);
                return null;
            }
            catch (RequestError error)
            {
                return error;
            }
        }

        [Fact]
        public async Task EnvelopeCodeBecomesRequestError()
        {
            var broker = new Broker();
            // An envelope with success true gives back its data. One with success false turns code
            // 7 and its message into the RequestError.
            Assert.Null(await Answer(() => broker.Post(url), 200, "{\"data\":\"ok\",\"success\":true,\"message\":\"\",\"code\":0}"));

            var error = await Answer(() => broker.Get(url), 200, "{\"data\":null,\"success\":false,\"message\":\"in use\",\"code\":7}");
            Assert.Equal(7, error.ErrorCode);
            Assert.Equal("in use", error.Message);
        }

        [Theory]
        [InlineData(500)]
        [InlineData(404)]
        [InlineData(401)]
        public async Task FailedStatusIsUnknownException(int status)
        {
            // A failed status gives UnknownException even though the body is a valid envelope.
            var error = await Answer(() => new Broker().Post(url), status, "{\"data\":\"ok\",\"code\":0}");
            Assert.Equal((int)CustomRequestError.UnknownException, error.ErrorCode);
        }

        [Fact]
        public async Task UnreadableBodyIsUnknownException()
        {
            // A body that is not JSON also gives UnknownException, and the error keeps the
            // requested url.
            var error = await Answer(() => new Broker().Get(url), 200, "<html>");
            Assert.Equal((int)CustomRequestError.UnknownException, error.ErrorCode);
            Assert.Equal(url, error.Url);
        }
    }
}
