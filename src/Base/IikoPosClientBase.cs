/*
 * Shared base for the POS clients. Each instance builds one RestClient from the configured server
 * address, wires in the token authenticator and uses Newtonsoft for JSON.
 */
using System;
using Clients.IikoCard.Pos.Interfaces;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using Serilog;
using LazyCache;

namespace Clients.IikoCard.Pos.Base
{
    /// <summary>
    /// iiko POS API client
    /// </summary>
    public abstract class IikoPosClientBase
    {
        const int DefaultPort = 7001;
        public ILogger Logger { get; set; }

        public IAppCache AppCache { get; set; }

        public RestClient RestClient { get; set; }

        protected IikoPosClientBase(IAuthClient authClient, IIikoCardPosConfig config, ILogger logger, IAppCache appCache)
        {
            Logger = logger;
            AppCache = appCache;
            var builder = new UriBuilder(config.Server)
            {
                Port = config.Port ?? DefaultPort
            };
            RestClient = new RestClient(builder.Uri)
            {
                Authenticator = new IikoPosAuthenticator(authClient, Logger), 
            }.UseNewtonsoftJson();
        }
    }
}
