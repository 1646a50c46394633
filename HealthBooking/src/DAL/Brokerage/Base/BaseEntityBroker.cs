/*
 * Base for the HTTP brokers: each instance owns an HttpClient aimed at a base address, and
 * subclasses name their BrokerEntity and call the protected helpers with paths relative to it. The
 * JSON helpers unwrap a ResponsePackage envelope, treat a nonzero code as failure and return its
 * data, while the WithoutPackage and External getters deserialize the body directly. Every helper
 * except getByteArray and getBaseURL turns failures into RequestError: server codes keep their
 * number, cancellations get their own CustomRequestError values, and anything else becomes
 * UnknownException. POST helpers also turn 500, 404 and 401 statuses into errors before reading
 * the body.
 */
using HealthBooking.DAL.Base;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using System.Net;

namespace HealthBooking.DAL.Brokerage.Base
{
    public abstract class BaseEntityBroker
    {
        /// <summary>
        /// Tags every RequestError this broker raises, so a caller can tell which broker failed.
        /// </summary>
        protected abstract BrokerEntity BrokerEntity { get; }
        /// <summary>
        /// Subclasses prepend this to each path; BannerBroker, DoctorBroker, PaymentBroker and
        /// ServicesBroker all return an empty string.
        /// </summary>
        protected abstract string EntityRelativeUrl { get; }

        private static string LocalServer = "http://localhost:51340/api/";
        private static string LocalHTTPSServer = "http://localhost:51340/api/";
        private static string DevServer = "http://api-dev.example/api/";
        private static string DevHTTPSServer = "https://api-dev.example/api/";
        /**
            * 
            ---------------------------------
                Para Producao
            ---------------------------------
            */
        private static string ProdServer = "http://api.example/api/";
        private static string ProdHTTPSServer = "https://api.example/api/";


        /// <summary>
        /// Only ProdServer and ProdHTTPSServer are ever read, unless the setting
        /// HEALTHBOOKING_SERVER names the backend; the other address fields are used nowhere in
        /// this class.
        /// </summary>
        protected readonly string BaseURL = Environment.GetEnvironmentVariable("HEALTHBOOKING_SERVER") ?? ProdServer;

        /// <summary>
        /// Both base fields read the same variable, so when it is set they hold the same value;
        /// only this one becomes the client's BaseAddress.
        /// </summary>
        protected readonly string BaseProtectedURL = Environment.GetEnvironmentVariable("HEALTHBOOKING_SERVER") ?? ProdHTTPSServer;

        protected HttpClient client { get; }


        /// <summary>
        /// 1000 seconds, about 16.7 minutes, replacing HttpClient's default timeout for every call
        /// this broker makes.
        /// </summary>
        private readonly TimeSpan ConnectionTimeout = TimeSpan.FromSeconds(1000);
         

        public BaseEntityBroker()
        {
            // Each broker instance builds its own HttpClient; an ill-formed base string makes new
            // Uri throw here. Relative paths resolve by Uri rules, so with a base ending in api/
            // the path Banner/GetActiveBanner lands under api/, while a base ending in api without
            // a slash loses that segment.
            client = new HttpClient { BaseAddress = new Uri(BaseProtectedURL), Timeout = ConnectionTimeout };
            UpdateClientHeaders();
        } 
        
        /// <summary>
        /// Returns BaseURL, which differs from the client's BaseAddress only when the environment
        /// variable is unset.
        /// </summary>
        protected string getBaseURL()
        {
            return BaseURL;
        }


        #region GET
        /// <summary>
        /// Deserializes the whole body as T with no envelope and no status check, so the body of
        /// any status code is parsed the same way; text that is not valid JSON for T makes Json.NET
        /// throw, which the last catch reports as UnknownException.
        /// </summary>
        protected async Task<T> getFromJSONWithoutPackage<T>(string url)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>
                    (await (await client.GetAsync(url)).Content.ReadAsStringAsync());
            }
            catch (RequestError reqErr)
            {
                throw reqErr;
            }
            catch (OperationCanceledException opCanEx)
            {
                // HttpClient timeouts also surface as OperationCanceledException.
                int errorCode = opCanEx.CancellationToken.IsCancellationRequested ? (int)CustomRequestError.OperationCanceled : (int)CustomRequestError.OperationTimeout;

                throw new RequestError(BrokerEntity, url, errorCode, opCanEx.Message);
            }
            catch (Exception ex)
            {
                throw new RequestError(BrokerEntity, url, CustomRequestError.UnknownException, ex.Message);
            }
        }
        protected async Task<T> getFromJSON<T>(string url)
        {
            try
            {
                // The body is read whatever the status code and must parse as a ResponsePackage
                // envelope.
                ResponsePackage<T> package = JsonConvert.DeserializeObject<ResponsePackage<T>>
                    (await (await client.GetAsync(url)).Content.ReadAsStringAsync());

                // A nonzero code is the server's failure signal; its number and message go into
                // the RequestError unchanged, so code 3 with message m becomes ErrorCode 3 and
                // Message m.
                if (package != null && package.code != 0)
                    throw new RequestError(BrokerEntity, url, package.code, package.message);


                // A null package, from an empty body, makes this dereference throw; the last catch
                // then reports UnknownException.
                return package.data;
            }
            catch (RequestError reqErr)
            {
                // Listed before the general catch so the RequestError raised above passes through
                // instead of being rewrapped as UnknownException.
                throw reqErr;
            }
            catch (OperationCanceledException opCanEx)
            {
                // No token is passed to the calls here, so the choice between OperationCanceled
                // and OperationTimeout rests entirely on the token HttpClient puts in the
                // exception.
                int errorCode = opCanEx.CancellationToken.IsCancellationRequested ? (int)CustomRequestError.OperationCanceled : (int)CustomRequestError.OperationTimeout;

                throw new RequestError(BrokerEntity, url, errorCode, opCanEx.Message);
            }
            catch (Exception ex)
            {
                throw new RequestError(BrokerEntity, url, CustomRequestError.UnknownException, ex.Message);
            }
        }

        /// <summary>
        /// Parses like getFromJSONWithoutPackage on the same client; an absolute URL bypasses
        /// BaseAddress, while a relative one still resolves against it.
        /// </summary>
        protected async Task<T> getFromJSONExternal<T>(string url)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>
                    (await (await client.GetAsync(url)).Content.ReadAsStringAsync());
            }
            catch (RequestError reqErr)
            {
                throw reqErr;
            }
            catch (OperationCanceledException opCanEx)
            {
                int errorCode = opCanEx.CancellationToken.IsCancellationRequested ? (int)CustomRequestError.OperationCanceled : (int)CustomRequestError.OperationTimeout;

                throw new RequestError(BrokerEntity, url, errorCode, opCanEx.Message);
            }
            catch (Exception ex)
            {
                throw new RequestError(BrokerEntity, url, CustomRequestError.UnknownException, ex.Message);
            }
        }

        protected async Task<List<T>> getListFromJSON<T>(string url)
        {
            // Unwraps an envelope whose data is a JSON array; an empty array gives an empty list,
            // and null data gives null.
            return await getFromJSON<List<T>>(url);
        }


        protected async Task<List<T>> postListFromJSON<U, T>(string url, U model)
        {
            // POST counterpart: sends model and expects the envelope's data to be an array of T.
            return await postWithJSON<U, List<T>>(url, model);
        }

        protected async Task<T> postWithJSON<T>(string url)
        {

            // An empty anonymous object serializes to {}, so the request still carries a JSON
            // body.
            var model = new { };

            return await postWithJSON<object, T>(url, model);

        }

        protected async Task<T> postWithJSON<U, T>(string url, U model)
        {
            try
            {
                // Json.NET uses default settings here, so property names go out as declared, such
                // as BookingRequest's lowercase doctorId.
                var jsonStatement = JsonConvert.SerializeObject(model);
                var content = new StringContent(jsonStatement, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(url, content);

                // These three statuses are raised as HttpRequestException so the catch below turns
                // them into RequestError with UnknownException and the fixed text; other
                // non-success statuses fall through to envelope parsing.
                if (response.StatusCode.Equals(HttpStatusCode.InternalServerError))
                {
                    throw new HttpRequestException("Internal Server Error.");
                }

                if (response.StatusCode.Equals(HttpStatusCode.NotFound))
                {
                    throw new HttpRequestException("404 - Method not found.");
                }

                if (response.StatusCode.Equals(HttpStatusCode.Unauthorized))
                {
                    throw new HttpRequestException("Unauthorized Request.");
                }

                ResponsePackage<T> package = JsonConvert.DeserializeObject<ResponsePackage<T>>
                    (await response.Content.ReadAsStringAsync());

                if (package != null && package.code != 0)
                    throw new RequestError(BrokerEntity, url, package.code, package.message);

                return package.data;
            }
            catch (HttpRequestException httpEx)
            {
                // Also covers connection failures from PostAsync, all reported as UnknownException
                // with the exception's text.
                throw new RequestError(BrokerEntity, url, CustomRequestError.UnknownException, httpEx.Message);
            }
            catch (OperationCanceledException opCanEx)
            {
                int errorCode = opCanEx.CancellationToken.IsCancellationRequested ? (int)CustomRequestError.OperationCanceled : (int)CustomRequestError.OperationTimeout;

                throw new RequestError(BrokerEntity, url, errorCode, opCanEx.Message);
            }
            catch (RequestError reqErr)
            {
                throw reqErr;
            }
            catch (Exception ex)
            {
                throw new RequestError(BrokerEntity, url, CustomRequestError.UnknownException, ex.Message);
            }

        } 
        protected async Task<T> postByteArray<T>(string url, BL.Models.Profile.ImageUserRequest model)
        {
            try
            {
                // Builds a multipart form with an id text part and a file part; a null UserId or
                // ImageData makes the content constructors throw, which the last catch reports as
                // UnknownException.
                var content = new MultipartFormDataContent();
                var idContent = new StringContent(model.UserId, Encoding.UTF8);
                var fileContent = new ByteArrayContent(model.ImageData);
                // The file part is always labelled image/jpeg, whatever the bytes hold.
                fileContent.Headers.Add("Content-Type", "image/jpeg");

                // The field name is passed with its quotes already in place.
                content.Add(idContent, "\"id\"");
                // Field name and file name are both file.
                content.Add(fileContent, "file", "file");

                // Strips the quotes MultipartFormDataContent puts around its generated boundary in
                // the Content-Type header; the part separators in the body use the same unquoted
                // string, so they still match.
                var boundary = content.Headers.ContentType.Parameters.FirstOrDefault(p => p.Name == "boundary");
                boundary.Value = boundary.Value.Replace("\"", string.Empty);

                var response = await client.PostAsync(url, content);
                if (response.StatusCode.Equals(HttpStatusCode.InternalServerError))
                {
                    throw new HttpRequestException("Internal Server Error.");
                }

                if (response.StatusCode.Equals(HttpStatusCode.NotFound))
                {
                    throw new HttpRequestException("404 - Method not found.");
                }

                if (response.StatusCode.Equals(HttpStatusCode.Unauthorized))
                {
                    throw new HttpRequestException("Unauthorized Request.");
                }
                // 415 is checked only in this upload helper, not in postWithJSON.
                if (response.StatusCode.Equals(HttpStatusCode.UnsupportedMediaType))
                {
                    throw new HttpRequestException("Unsupported Media Type.");
                }

                ResponsePackage<T> package = JsonConvert.DeserializeObject<ResponsePackage<T>>(await response.Content.ReadAsStringAsync());

                if (package != null && package.code != 0)
                    throw new RequestError(BrokerEntity, url, package.code, package.message);

                return package.data;
            }
            catch (HttpRequestException httpEx)
            {
                throw new RequestError(BrokerEntity, url, CustomRequestError.UnknownException, httpEx.Message);
            }

            catch (RequestError reqErr)
            {
                throw reqErr;
            }

            catch (OperationCanceledException opCanEx)
            {
                int errorCode = opCanEx.CancellationToken.IsCancellationRequested ? (int)CustomRequestError.OperationCanceled : (int)CustomRequestError.OperationTimeout;

                throw new RequestError(BrokerEntity, url, errorCode, opCanEx.Message);
            }
            catch (Exception ex)
            {
                throw new RequestError(BrokerEntity, url, CustomRequestError.UnknownException, ex.Message);
            }
        }

        protected async Task<byte[]> getByteArray(string url)
        {
            // No envelope and no RequestError wrapping: GetByteArrayAsync throws
            // HttpRequestException for non-success statuses, and that and cancellation exceptions
            // reach the caller directly.
            return await client.GetByteArrayAsync(url);
        }

        private void UpdateClientHeaders()
        {
            // Sends Cache-Control: no-cache on every request from this client, asking caches on
            // the way to revalidate rather than serve stored responses.
            CacheControlHeaderValue nocache = new CacheControlHeaderValue
            {
                NoCache = true
            };
            client.DefaultRequestHeaders.CacheControl = nocache;
        }
        #endregion
    }
}
