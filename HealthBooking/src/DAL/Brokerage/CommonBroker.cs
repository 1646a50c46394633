/*
 * Downloads image bytes in two ways: DownloadExternalImage fetches any absolute URL with its own
 * short-lived HttpClient, and DownloadImageWithGUID fetches from the app's images route through
 * the inherited getByteArray. The first turns a timeout into a RequestError and lets other
 * exceptions propagate; the second catches every exception and returns null.
 */
using HealthBooking.DAL.Brokerage.Base;
using HealthBooking.Utilities;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace HealthBooking.DAL.Brokerage
{
    public class CommonBroker : BaseEntityBroker
    {
        protected override BrokerEntity BrokerEntity { get { return BrokerEntity.Common; } }
        
        protected override string EntityRelativeUrl { get { return string.Empty; } }

        public async Task<byte[]> DownloadExternalImage(string url)
        {
            try
            {
                using HttpClient httpClient = new HttpClient();
                // Requests running past thirty seconds make GetAsync throw TaskCanceledException,
                // which the catch below handles.
                httpClient.Timeout = TimeSpan.FromSeconds(30);
                using HttpResponseMessage response = await httpClient.GetAsync(url);

                // The body bytes are returned whatever the status code; only a timeout is
                // translated.
                return await response.Content.ReadAsByteArrayAsync();
            }
            catch (TaskCanceledException e)
            {
                // A timeout surfaces as a TaskCanceledException, which is mapped to RequestError
                // with the HTTP Request Timeout status.
                throw new HealthBooking.DAL.Base.RequestError(BrokerEntity, url, (int)System.Net.HttpStatusCode.RequestTimeout, e.Message);
            }
        }

        public async Task<byte[]> DownloadImageWithGUID(string GUID)
        {
            try
            {
                // Example: GUID "a1" gives images/download/a1; the value is inserted without
                // encoding.
                var apiURI = EntityRelativeUrl + $"images/download/{GUID}";
                return await getByteArray(apiURI);
            }
            catch (Exception)
            {
                // Null stands for any failure, so callers have to check for it before using the
                // bytes.
                return null;
            }


        }

    }
}
