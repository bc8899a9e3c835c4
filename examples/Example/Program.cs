// Runs each public call of the library against a POS loyalty server, such as the stand-in in stubs/PosServer.
// Arguments: server port login password credential walletId orderId
using Clients.IikoCard.Pos.Clients;
using Clients.IikoCard.Pos.Enum;
using Clients.IikoCard.Pos.Models.Configs;
using LazyCache;
using Serilog;

if (args.Length != 7)
{
    Console.WriteLine("Usage: Example <server> <port> <login> <password> <credential> <walletId> <orderId>");
    return 1;
}

var config = new IikoCardPosConfig
{
    Server = args[0],
    Port = int.Parse(args[1]),
    Login = args[2],
    Password = args[3]
};
var credential = args[4];
var walletId = Guid.Parse(args[5]);
var orderId = Guid.Parse(args[6]);

var logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();
var cache = new CachingService();
var authClient = new AuthClient(config, logger, cache);
var guestClient = new GuestClient(authClient, config, logger, cache);
var paymentClient = new PaymentClient(authClient, config, logger, cache);

Run("Token", () => authClient.GetToken() != null ? "received" : "none");
Run("Wallets", () => string.Join("; ", guestClient.GetWallets(credential, SearchScopeMode.Default).Data?.Wallets?
    .Select(wallet => $"{wallet.Name} {wallet.Id} {wallet.Balance}") ?? Enumerable.Empty<string>()));
Run("Balance", () => guestClient.GetBalance(credential, SearchScopeMode.Default, walletId).ToString());
Run("Payment limit", () =>
{
    var limit = paymentClient.GetPaymentLimit(orderId, walletId);
    return $"MinSum {limit.MinSum}, MaxSum {limit.MaxSum}";
});
Run("Guest category description", () => paymentClient.GetGuestCategoryDescription(orderId));
return 0;

// An exception is printed as its type and message, and the next call still runs.
static void Run(string title, Func<string> call)
{
    try
    {
        Console.WriteLine($"{title}: {call()}");
    }
    catch (Exception exception)
    {
        Console.WriteLine($"{title}: {exception.GetType().Name}: {exception.Message}");
    }
}
