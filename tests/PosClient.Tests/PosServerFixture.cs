using Clients.IikoCard.Pos.Clients;
using Clients.IikoCard.Pos.Models.Configs;
using LazyCache;
using Microsoft.AspNetCore.Builder;
using Serilog;
using Xunit;

namespace PosClient.Tests
{
    /// <summary>
    /// Hosts the stand-in POS loyalty server on 127.0.0.1 with a free port, on its own data.json,
    /// and creates the clients as a user does.
    /// </summary>
    public sealed class PosServerFixture : IAsyncLifetime
    {
        public const string Login = "backend";
        public const string Password = "pos-secret";

        private WebApplication _server;

        public int Port { get; private set; }

        public async Task InitializeAsync()
        {
            _server = await Stubs.PosServer.StartAsync(Path.Combine(AppContext.BaseDirectory, "data.json"), "http://127.0.0.1:0");
            // The URL asks for port 0, so the real port is read back from the bound address;
            // Config uses it unless a test passes another.
            Port = new Uri(_server.Urls.First()).Port;
        }

        public Task DisposeAsync() => _server.DisposeAsync().AsTask();

        public IikoCardPosConfig Config(string login = Login, string password = Password, int? port = null) =>
            new IikoCardPosConfig { Server = "http://127.0.0.1", Port = port ?? Port, Login = login, Password = password };

        /// <summary>
        /// No sinks are configured, so log events from the clients are dropped.
        /// </summary>
        public static ILogger Logger { get; } = new LoggerConfiguration().CreateLogger();

        public AuthClient AuthClient(IikoCardPosConfig config) => new AuthClient(config, Logger, new CachingService());

        public GuestClient GuestClient(string password = Password)
        {
            var config = Config(password: password);
            return new GuestClient(AuthClient(config), config, Logger, new CachingService());
        }

        public PaymentClient PaymentClient()
        {
            var config = Config();
            return new PaymentClient(AuthClient(config), config, Logger, new CachingService());
        }
    }

    [CollectionDefinition(nameof(PosServerFixture))]
    public sealed class PosServerCollection : ICollectionFixture<PosServerFixture>
    {
    }
}
