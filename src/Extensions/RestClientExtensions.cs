/*
 * Wraps RestSharp calls with timing, structured Serilog logging, retries and caching. The logging
 * Execute overloads run a request, turn any thrown exception into a response that carries
 * ErrorException, and log from a finally block through ExecuteToLog. SafeExecute wraps those
 * overloads in a Polly wait-and-retry policy. CachedExecute stores their result in an IAppCache,
 * keyed by resource and parameters. Callers therefore get a response object back instead of an
 * exception when the call itself fails, and must check IsSuccessful or ErrorException themselves.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

using LazyCache;

using Polly;

using RestSharp;

using Serilog;

namespace Clients.IikoCard.Pos.Extensions
{
    internal static class RestClientExtensions
    {
        #region Methods

        /// <summary>
        /// Builds anonymous request and response summaries, then picks a log level. It logs Error
        /// when there is no response, a short timeout Error when ErrorException is a
        /// TaskCanceledException, a detailed Error for other failures or non-success statuses, and
        /// Information otherwise. An exception raised while logging is caught and logged as an
        /// error instead of reaching the caller.
        /// </summary>
        private static void ExecuteToLog(
            RestClient client,
            RestRequest request,
            RestResponse response,
            ILogger logger,
            Stopwatch stopwatch)
        {
            try
            {
                // Only GetOrPost, QueryString and RequestBody parameters are captured, so headers
                // and other parameter types stay out of the log. JsonBody holds the first body
                // parameter's value, or null when there is none.
                var requestToLog = new
                    {
                        Resource = request.Resource,
                        Parameters = request.Parameters?.Where(i => i.Type == ParameterType.GetOrPost)
                            .Select(item => (name: item.Name, value: item.Value)),
        
                        QueryString = request.Parameters?.Where(i => i.Type == ParameterType.QueryString)
                            .Select(item => (name: item.Name, value: item.Value)),
                        
                        JsonBody = request.Parameters?.Where(i => i.Type == ParameterType.RequestBody)
                            .Select(item => (name: item.Name, value: item.Value))
                            .FirstOrDefault().value
                    };
        
                var responseToLog =
                    new
                        {
                            Elapsed = stopwatch.Elapsed,
                            StatusCode = response?.StatusCode,
                            Content = response?.Content,
                            ErrorMessage = response?.ErrorMessage,
                            ResponseUri = response?.ResponseUri
                        };
        
                if (response == null)
                {
                    logger?.Error(
                        "{Method} {AbsolutePath} failed.",
                        request.Method,
                        client.BuildUri(request).AbsolutePath);
                }
                else if (response.ErrorException != null || !response.IsSuccessful)
                {
                    // This is an exact type comparison, so types derived from
                    // TaskCanceledException go to the detailed branch below.
                    if (response.ErrorException?.GetType() == typeof(TaskCanceledException))
                    {
                        logger.Error(
                            "{Method} {AbsolutePath} failed: Response timed out.",
                            request.Method,
                            client.BuildUri(request).AbsolutePath);
                    }
                    else
                    {
                        logger.Error(
                            response.ErrorException,
                            "{Method} {AbsolutePath} failed.\n{@Request}\n{@Response}",
                            request.Method,
                            client.BuildUri(request).AbsolutePath,
                            requestToLog,
                            responseToLog);
                    }
                }
                else
                {
                    // In this branch ErrorException is always null, so the entry carries no
                    // exception.
                    logger?.Information(
                        response.ErrorException,
                        "{Method} {AbsolutePath}\n{@Request}\n{@Response}",
                        request.Method,
                        client.BuildUri(request).AbsolutePath,
                        requestToLog,
                        responseToLog);
                }
            }
            catch (Exception ex)
            {
                if (logger != null)
                {
                    logger.Error(ex, ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns RestSharp's typed response. If Execute throws, it returns a new
        /// RestResponse&lt;T&gt; with ErrorException and ErrorMessage set and StatusCode left at 0.
        /// The finally block stops the timer and logs in both cases. Only a null client or request
        /// throws out of this method.
        /// </summary>
        public static RestResponse<T> Execute<T>(this RestClient client, RestRequest request, ILogger logger)
        {
            if (client == null)
            {
                throw new ArgumentNullException(nameof(client));
            }

            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            RestResponse<T> restResponse = null;
            var stopwatch = Stopwatch.StartNew();
            
            try
            {
                // Assigning inside the return statement lets the finally block see the response it
                // logs.
                return restResponse = client.Execute<T>(request);
            }
            catch (Exception ex)
            {
                return restResponse = new RestResponse<T>()
                    {
                        ErrorException = ex,
                        ErrorMessage = ex.Message
                    };
            }
            finally
            {
                stopwatch.Stop();
                ExecuteToLog(client, request, restResponse, logger, stopwatch);
            }
        }

        /// <summary>
        /// Same flow as the typed overload, for untyped responses.
        /// </summary>
        public static RestResponse Execute(this RestClient client, RestRequest request, ILogger logger)
        {
            if (client == null)
            {
                throw new ArgumentNullException(nameof(client));
            }

            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            RestResponse restResponse = null;
            var stopwatch = Stopwatch.StartNew();

            try
            {
                return restResponse = client.Execute(request);
            }
            catch (Exception ex)
            {
                return restResponse = new RestResponse()
                    {
                        ErrorException = ex,
                        ErrorMessage = ex.Message
                    };
            }
            finally
            {
                stopwatch.Stop();
                ExecuteToLog(client, request, restResponse, logger, stopwatch);
            }
        }

        /// <summary>
        /// Retries up to retryCount more times, waiting a fixed sleepSeconds between tries. A retry
        /// happens while the status is 503, 502, 504, 408, 500, 400 or 429, or while the response
        /// carries ErrorException. With the defaults of 5 and 1 there are at most six calls and
        /// about five seconds of waiting. After that the last response is returned as it is, even
        /// if it still failed.
        /// </summary>
        public static RestResponse<T> SafeExecute<T>(this RestClient client, RestRequest request, ILogger logger, int retryCount = 5, int sleepSeconds = 1)
            where T : class
        {
            if (client == null)
            {
                throw new ArgumentNullException(nameof(client));
            }

            // 400 Bad Request is in the list, so a request the server rejects is also sent again.
            var policy = Policy.HandleResult<RestResponse<T>>(
                    item => item.StatusCode == HttpStatusCode.ServiceUnavailable || item.StatusCode == HttpStatusCode.BadGateway
                                                                                  || item.StatusCode == HttpStatusCode.GatewayTimeout || item.StatusCode == HttpStatusCode.RequestTimeout
                                                                                  || item.StatusCode == HttpStatusCode.InternalServerError || item.StatusCode == HttpStatusCode.BadRequest
                                                                                  || (int)item.StatusCode == 429)
                .OrResult(
                    item =>
                        {
                            return item.ErrorException != null;
                        })
                .WaitAndRetry(
                    retryCount,
                    item => TimeSpan.FromSeconds(sleepSeconds),
                    (restResponse, timeSpan, retryNumber, context) =>
                        {
                            // Runs before each wait and logs the status, the delay, the attempt
                            // number (starting at 1), the URI and the body.
                            logger.Information(
                                "Request failed. HttpStatusCode={StatusCode}. Waiting {TimeSpan} before retrying. Attempt number {RetryNumber}. Uri={ResponseUri}; RequestResponse={Content}",
                                restResponse.Result.StatusCode,
                                timeSpan,
                                retryNumber,
                                restResponse.Result.ResponseUri,
                                restResponse.Result.Content);
                        });

            // Calling the logging Execute means every attempt is logged separately. Thrown
            // exceptions also arrive as responses with ErrorException, which the policy can then
            // test.
            return policy.Execute(() => client.Execute<T>(request, logger));
        }

        /// <summary>
        /// This policy has no ErrorException clause, so only the listed status codes cause a retry.
        /// A response built from a caught exception has StatusCode 0 and is returned at once.
        /// </summary>
        public static RestResponse SafeExecute(this RestClient client, RestRequest request, ILogger logger, int retryCount = 5, int sleepSeconds = 1)
        {
            if (client == null)
            {
                throw new ArgumentNullException(nameof(client));
            }

            var policy = Policy.HandleResult<RestResponse>(
                item => item.StatusCode == HttpStatusCode.ServiceUnavailable || item.StatusCode == HttpStatusCode.BadGateway
                                                                             || item.StatusCode == HttpStatusCode.GatewayTimeout || item.StatusCode == HttpStatusCode.RequestTimeout
                                                                             || item.StatusCode == HttpStatusCode.InternalServerError || item.StatusCode == HttpStatusCode.BadRequest
                                                                             || (int)item.StatusCode == 429)
                .WaitAndRetry(
                    retryCount,
                    item => TimeSpan.FromSeconds(sleepSeconds),
                    (restResponse, timeSpan, retryNumber, context) =>
                        {
                            logger.Information(
                                "Request failed. HttpStatusCode={StatusCode}. Waiting {TimeSpan} before retrying. Attempt number {RetryNumber}. Uri={ResponseUri}; RequestResponse={Content}",
                                restResponse.Result.StatusCode,
                                timeSpan,
                                retryNumber,
                                restResponse.Result.ResponseUri,
                                restResponse.Result.Content);
                        });

            return policy.Execute(() => client.Execute(request, logger));
        }

        /// <summary>
        /// Returns the cached response for an identical request, or runs the request and caches the
        /// result. With expires set, the entry lasts that long from now; without it, the cache's
        /// default policy applies. After the lookup, an unsuccessful response is removed from the
        /// cache, so it is returned to this caller but not kept for later calls.
        /// </summary>
        public static RestResponse<T> CachedExecute<T>(
            this RestClient client,
            RestRequest request,
            ILogger logger,
            IAppCache appCache,
            TimeSpan? expires = null)
            where T : class
        {
            if (client == null)
            {
                throw new ArgumentNullException(nameof(client));
            }

            // Key is the resource plus each parameter's name and value, in order.
            var cacheKey = $"{request.Resource}-{string.Join("&", request.Parameters.Select(item => $"{item.Name}={item.Value}"))}";
            // For example, a request to api/v2/getAccessToken with userName a and password b gets
            // the key api/v2/getAccessToken-userName=a&password=b.
            RestResponse<T> response = null;

            if (!expires.HasValue)
            {
                response = appCache.GetOrAdd(
                    cacheKey,
                    () => logger != null ? client.Execute<T>(request, logger) : client.Execute<T>(request));
            }
            else
            {
                response = appCache.GetOrAdd(
                    cacheKey,
                    () => logger != null ? client.Execute<T>(request, logger) : client.Execute<T>(request),
                    DateTimeOffset.Now.AddSeconds(expires.Value.TotalSeconds));
            }

            if (!response.IsSuccessful)
            {
                appCache.Remove(cacheKey);
            }

            return response;
        }

        #endregion
    }
}
