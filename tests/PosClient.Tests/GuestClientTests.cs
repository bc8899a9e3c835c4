using Clients.IikoCard.Pos.Enum;
using Clients.IikoCard.Pos.Exceptions;
using Xunit;

namespace PosClient.Tests
{
    [Collection(nameof(PosServerFixture))]
    public class GuestClientTests
    {
        private const string Credential = "CARD-1001";
        private static readonly Guid BonusWalletId = Guid.Parse("a1000000-0000-0000-0000-000000000001");
        private static readonly Guid GiftWalletId = Guid.Parse("a1000000-0000-0000-0000-000000000002");

        private readonly PosServerFixture _server;

        public GuestClientTests(PosServerFixture server) => _server = server;

        [Fact]
        public void GetWallets_ReturnsTheGuestsUserDataAndWallets()
        {
            var response = _server.GuestClient().GetWallets(Credential, SearchScopeMode.Default);

            Assert.True(response.IsSuccessful, response.Content);
            Assert.Equal("Анна", response.Data.User.Name);
            Assert.Equal(new[] { (BonusWalletId, "Бонусы", 250.5m), (GiftWalletId, "Подарочные баллы", 40m) },
                response.Data.Wallets.Select(wallet => (wallet.Id, wallet.Name, wallet.Balance)));
        }

        [Fact]
        public void GetBalance_ReturnsTheBalanceOfTheWalletAskedFor()
        {
            // Asks for the second wallet, so getting 40 rather than the first wallet's 250.5 shows
            // the balance is picked by id.
            Assert.Equal(40m, _server.GuestClient().GetBalance(Credential, SearchScopeMode.Default, GiftWalletId));
        }

        /// <summary>
        /// The three cases are a wallet id the guest lacks, a credential no guest has, and a
        /// password the server rejects; each must surface as the same exception.
        /// </summary>
        [Theory]
        [InlineData(PosServerFixture.Password, Credential, "b2000000-0000-0000-0000-000000000001")]
        [InlineData(PosServerFixture.Password, "unknown-card", "a1000000-0000-0000-0000-000000000001")]
        [InlineData("wrong-password", Credential, "a1000000-0000-0000-0000-000000000001")]
        public void GetBalance_OnAnyFailure_ThrowsWalletIdNotFound(string password, string credential, string walletId)
        {
            var client = _server.GuestClient(password);

            Assert.Throws<WalletIdNotFoundException>(() => client.GetBalance(credential, SearchScopeMode.Default, Guid.Parse(walletId)));
        }
    }
}
