using Clients.IikoCard.Pos.Enum;
using Clients.IikoCard.Pos.Exceptions;
using Xunit;

namespace PosClient.Tests
{
    [Collection(nameof(PosServerFixture))]
    public class PaymentClientTests
    {
        private static readonly Guid OneLimitOrderId = Guid.Parse("0d000000-0000-0000-0000-000000000001");
        private static readonly Guid TwoLimitsOrderId = Guid.Parse("0d000000-0000-0000-0000-000000000002");
        private const string BonusWalletId = "a1000000-0000-0000-0000-000000000001";

        private readonly PosServerFixture _server;

        public PaymentClientTests(PosServerFixture server) => _server = server;

        [Fact]
        public void GetPayments_ParsesTheOrdersCampaignsAndLoyaltyResults()
        {
            var response = _server.PaymentClient().GetPayments(OneLimitOrderId, DiscountsMode.Default);

            Assert.True(response.IsSuccessful, response.Content);
            var campaign = Assert.Single(response.Data.Infos);
            Assert.Equal(Guid.Parse(BonusWalletId), campaign.WalletId);
            Assert.Equal(300m, campaign.PaymentLimit.MaxSum);
            Assert.Equal("Подсказки по категориям", Assert.Single(response.Data.Loyaty.ProgramResults).Name);
            Assert.Equal("Анна", response.Data.User.Name);
        }

        /// <summary>
        /// For order 2 the bonus wallet has two limits, and the one expected, with MinSum 50 and
        /// MaxSum 250, is the one with the larger MaxSum, as the test name says.
        /// </summary>
        [Theory]
        [InlineData("0d000000-0000-0000-0000-000000000001", 10, 300)]
        [InlineData("0d000000-0000-0000-0000-000000000002", 50, 250)]
        public void GetPaymentLimit_ReturnsTheWalletsLimitWithTheLargestMaxSum(string orderId, decimal minSum, decimal maxSum)
        {
            var limit = _server.PaymentClient().GetPaymentLimit(Guid.Parse(orderId), Guid.Parse(BonusWalletId));

            Assert.Equal((minSum, maxSum), (limit.MinSum, limit.MaxSum));
        }

        /// <summary>
        /// The first case pairs order 3 with a wallet id that appears nowhere in the data; the
        /// second asks order 1 for the gift wallet, which has no limit on that order.
        /// </summary>
        [Theory]
        [InlineData("0d000000-0000-0000-0000-000000000003", "b2000000-0000-0000-0000-000000000001")]
        [InlineData("0d000000-0000-0000-0000-000000000001", "a1000000-0000-0000-0000-000000000002")]
        public void GetPaymentLimit_NoLimitForTheWallet_ThrowsPaymentLimitNotFound(string orderId, string walletId)
        {
            var client = _server.PaymentClient();

            Assert.Throws<PaymentLimitNotFoundException>(() => client.GetPaymentLimit(Guid.Parse(orderId), Guid.Parse(walletId)));
        }

        [Fact]
        public void GetGuestCategoryDescription_ReturnsTheSuggestionTextOrNull()
        {
            var client = _server.PaymentClient();

            Assert.Equal("Гость любит десерты: предложите чизкейк", client.GetGuestCategoryDescription(OneLimitOrderId));
            Assert.Null(client.GetGuestCategoryDescription(TwoLimitsOrderId));
        }
    }
}
