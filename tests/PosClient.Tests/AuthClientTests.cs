using System.Security.Authentication;
using Xunit;

namespace PosClient.Tests
{
    [Collection(nameof(PosServerFixture))]
    public class AuthClientTests
    {
        private readonly PosServerFixture _server;

        public AuthClientTests(PosServerFixture server) => _server = server;

        [Fact]
        public void GetToken_ReturnsTheServersTokenAndCachesIt()
        {
            var client = _server.AuthClient(_server.Config());

            var token = client.GetToken();

            Assert.True(Guid.TryParse(token, out _), token);
            Assert.Equal(token, client.GetToken());
        }

        [Fact]
        public void GetToken_WrongPassword_ThrowsWrongUserNameOrPassword()
        {
            var client = _server.AuthClient(_server.Config(password: "wrong-password"));

            var exception = Assert.Throws<AuthenticationException>(() => client.GetToken());

            Assert.Equal("Wrong pos user name or password.", exception.Message);
        }

        [Fact]
        public void GetToken_LoginAndPasswordSwapped_IsNotAnsweredFromTheCachedToken()
        {
            _server.AuthClient(_server.Config()).GetToken();
            // The first call caches a token for the valid login; this client sends the same two
            // values swapped and must still fail.
            var client = _server.AuthClient(_server.Config(login: PosServerFixture.Password, password: PosServerFixture.Login));

            Assert.Throws<AuthenticationException>(() => client.GetToken());
        }

        [Fact]
        public void GetToken_NothingListens_ThrowsAuthenticationException()
        {
            // Another login, so no token cached for the stand-in's port answers here.
            var client = _server.AuthClient(_server.Config(login: "unreachable", port: FreePort()));

            Assert.Throws<AuthenticationException>(() => client.GetToken());
        }

        /// <summary>
        /// Binds port 0 on loopback so the system assigns a port, then releases it, so nothing is
        /// listening there when the client connects.
        /// </summary>
        private static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
