/*
 * Adds an access token and a JSON content type header to each outgoing RestSharp request, getting
 * the token synchronously from the injected auth client. Failures are not thrown: they come back
 * as a faulted ValueTask, and errors other than authentication ones are logged first.
 */
using System;
using System.Security.Authentication;
using System.Threading.Tasks;
using Clients.IikoCard.Pos.Interfaces;
using RestSharp;
using RestSharp.Authenticators;
using Serilog;

namespace Clients.IikoCard.Pos.Base
{
    /// <inheritdoc />
    internal class IikoPosAuthenticator : IAuthenticator
    {
        private const string AccessTokenHeaderKey = "AccessToken";
        private const string ContentTypeHeaderKey = "Content-Type";
        private const string ContentTypeHeaderValue = "application/json";

        private readonly IAuthClient _authClient;
        private readonly ILogger _logger;

        /// <summary>
        /// IikoPosAuthenticator
        /// </summary>
        public IikoPosAuthenticator(IAuthClient authClient, ILogger logger)
        {
            _authClient = authClient;
            _logger = logger;
        }

        public ValueTask Authenticate(RestClient client, RestRequest request)
        {
            try
            {
                // A token is requested again on every call to Authenticate.
                var token = _authClient.GetToken();
                request.AddHeader(AccessTokenHeaderKey, token)
                    .AddHeader(ContentTypeHeaderKey, ContentTypeHeaderValue);

                return new ValueTask();
            }
            catch (AuthenticationException exception)
            {
                // Authentication failures are passed on without logging; only other exceptions
                // reach the logger below.
                return new ValueTask(Task.FromException(exception));
            }
            catch (Exception exception)
            {
                _logger?.Error(exception, exception.Message);
                return new ValueTask(Task.FromException(exception));
            }
        }
    }
}
