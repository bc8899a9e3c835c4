// Stand-in for the POS loyalty server that the client library calls. It answers the three routes
// the clients send from the JSON data it loads at start, in the wire shape of the library's models.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

namespace Stubs
{
    /// <summary>
    /// Starts the stand-in POS loyalty server.
    /// </summary>
    public static class PosServer
    {
        private const string AccessTokenHeaderKey = "AccessToken";

        /// <summary>
        /// Loads the data at dataPath and listens on urls; the bound addresses, a free port among
        /// them when a URL asks for port 0, are in the returned app's Urls.
        /// </summary>
        public static async Task<WebApplication> StartAsync(string dataPath, params string[] urls)
        {
            var data = JsonNode.Parse(File.ReadAllText(dataPath))!;
            var tokens = new ConcurrentDictionary<string, bool>();

            var builder = WebApplication.CreateBuilder();
            builder.WebHost.UseUrls(urls);
            var app = builder.Build();

            bool Authorized(HttpRequest request) =>
                tokens.ContainsKey(request.Headers[AccessTokenHeaderKey].ToString());

            JsonNode? Find(string list, string key, string? value) =>
                data[list]!.AsArray().FirstOrDefault(item => item![key] is JsonArray values
                    ? values.Any(v => string.Equals((string?)v, value, StringComparison.OrdinalIgnoreCase))
                    : string.Equals((string?)item![key], value, StringComparison.OrdinalIgnoreCase));

            IResult Error(string message) => Results.Json(new JsonObject { ["errorMessage"] = message }, statusCode: 400);

            app.MapGet("/api/v2/getAccessToken", (string? userName, string? password) =>
            {
                if (userName != (string?)data["login"] || password != (string?)data["password"])
                {
                    return Results.Json("Wrong user name or password", statusCode: 401);
                }

                // A fresh token for each login.
                var token = Guid.NewGuid().ToString();
                tokens[token] = true;
                return Results.Json(token);
            });

            app.MapPost("/api/v2/guests/userWallets", (HttpRequest request, JsonObject body) =>
            {
                if (!Authorized(request))
                {
                    return Results.Unauthorized();
                }

                var credential = (string?)body["credential"];
                var guest = Find("guests", "credentials", credential);
                if (guest == null)
                {
                    return Error($"Guest with credential '{credential}' not found.");
                }

                return Results.Json(new JsonObject
                {
                    ["userData"] = guest["userData"]?.DeepClone(),
                    ["userWallets"] = guest["userWallets"]?.DeepClone()
                });
            });

            app.MapPost("/api/v2/getPayments", (HttpRequest request, JsonObject body) =>
            {
                if (!Authorized(request))
                {
                    return Results.Unauthorized();
                }

                var orderId = (string?)body["orderId"];
                var order = Find("orders", "orderId", orderId);
                if (order == null)
                {
                    return Error($"Order '{orderId}' not found.");
                }

                // The order names its guest by a credential; the guest's data goes with the payments.
                var guest = Find("guests", "credentials", (string?)order["credential"]);
                return Results.Json(new JsonObject
                {
                    ["applicableMarketingCampaignInfos"] = order["applicableMarketingCampaignInfos"]?.DeepClone(),
                    ["loyatyResult"] = order["loyatyResult"]?.DeepClone(),
                    ["userData"] = guest?["userData"]?.DeepClone()
                });
            });

            await app.StartAsync();
            return app;
        }
    }
}
