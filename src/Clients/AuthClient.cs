/*
 * Fetches an access token for the POS API using the configured login and password, and returns it
 * as a plain string. The constructor builds one RestClient for the configured server and port.
 * GetToken sends a GET through the CachedExecute extension, so a successful response is reused
 * from the shared IAppCache for ten minutes. Each failure shape becomes an
 * AuthenticationException.
 */
using System;
using System.Net;
using System.Security.Authentication;
using Clients.IikoCard.Pos.Extensions;
using Clients.IikoCard.Pos.Interfaces;
using LazyCache;
using RestSharp;
using Serilog;

namespace Clients.IikoCard.Pos.Clients
{
    public sealed class AuthClient: IAuthClient
    {
        #region Constants

        /// <summary>
        /// Port used when the config leaves Port null.
        /// </summary>
        private const int DefaultPort = 7001;
        private const string LoginRoute = "api/v2/getAccessToken";

        private const string UserNameParametrKey = "userName";
        private const string PasswordParametrKey = "password";

        #endregion

        #region Fields

        private readonly ILogger _logger;

        private readonly IAppCache _appCache;
        private readonly IIikoCardPosConfig _config;

        private readonly RestClient _authenticateClient;

        #endregion

        #region Ctor

        public AuthClient(IIikoCardPosConfig config, ILogger logger, IAppCache appCache)
        {
            _config = config;

            _logger = logger;

            _appCache = appCache;

            var url = new UriBuilder(_config.Server) { Port = _config.Port ?? DefaultPort }.Uri;

            _authenticateClient = new RestClient(url);
        }

        #endregion

        #region Methods

        public string GetToken()
        {
            // The timeout is 5000 ms. Login and password are added as GetOrPost parameters, which
            // RestSharp puts in the query string of a GET.
            var request = new RestRequest(LoginRoute, Method.Get) { Timeout = (int)TimeSpan.FromSeconds(5).TotalMilliseconds }
                .AddParameter(UserNameParametrKey, _config.Login, true)
                .AddParameter(PasswordParametrKey, _config.Password, true);

            // The cache key is built from the resource and parameter values, so a different login
            // or password gets its own entry. Unsuccessful responses are removed from the cache,
            // so the next call goes back to the server.
            var response = _authenticateClient.CachedExecute<object>(request,_logger, _appCache, TimeSpan.FromMinutes(10));
            
            if (response == null)
            {
                throw new AuthenticationException("Response is null.");
            }
            
            // The token comes back as a JSON string, so the quotes are stripped; for example "abc"
            // with quotes becomes abc.
            var rowToken = response.Content?.Replace("\"", string.Empty);

            // Wrong credentials are recognised only when the status is not OK and the body
            // contains "wrong" in any letter case. Other non-OK responses fall through to the
            // checks below.
            if (response.StatusCode != HttpStatusCode.OK && rowToken?.ToLower().Contains("wrong") == true)
            {
                _logger?.Warning("Wrong user name {Login} or password", _config.Login);
                throw new AuthenticationException("Wrong pos user name or password.");
            }

            // This check comes after the credentials check, so a body reporting wrong credentials
            // takes priority over an attached exception.
            if (response.ErrorException != null)
            {
                throw new AuthenticationException(response.ErrorException.Message);
            }

            // An OK response whose body is empty or whitespace also ends here.
            if (string.IsNullOrWhiteSpace(rowToken))
            {
                throw new AuthenticationException("Token is null.");
            }

            return rowToken;
        }

        #endregion

    }
}
