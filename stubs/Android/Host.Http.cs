// Stand-in for the phone's network as the device sees it: an HTTP request the app has in flight (from any thread,
// awaited or not) counts as outstanding work of the main thread from its start until a moment (0.2 s) after it
// ended, time for the app to queue what it does with the answer; so the device pumps until the answer has been
// handled, as a user waits for the screen to fill. Read from HttpClient's own events (the System.Net.Http event source).
using System.Diagnostics.Tracing;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Stubs
{
    public static partial class Host
    {
        static HttpWatch httpWatch;
        /// <summary>Requests in flight, and how many of them were started before the last reset (not counted any more).</summary>
        static int httpInFlight, httpStale, httpGeneration;

        [ModuleInitializer]
        internal static void TrackHttp()
        {
            OnReset += () => { lock (Looper) { httpStale = httpInFlight; httpGeneration++; } };
            httpWatch = new HttpWatch();
        }

        sealed class HttpWatch : EventListener
        {
            protected override void OnEventSourceCreated(EventSource source)
            {
                if (source.Name == "System.Net.Http") EnableEvents(source, EventLevel.Informational);
            }

            protected override void OnEventWritten(EventWrittenEventArgs e)
            {
                lock (Looper)
                    if (e.EventName == "RequestStart") { httpInFlight++; Looper.OperationStarted(); }
                    else if (e.EventName == "RequestStop" && httpInFlight > 0)
                    {
                        httpInFlight--;
                        if (httpStale > 0) httpStale--;
                        else
                        {
                            int generation = httpGeneration;
                            Task.Delay(200).ContinueWith(_ => { lock (Looper) if (generation == httpGeneration) Looper.OperationCompleted(); });
                        }
                    }
            }
        }
    }
}
