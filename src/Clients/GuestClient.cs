/*
 * Queries a guest's wallets on the POS server and reads the balance of one of them. GetWallets
 * posts the credential and search scope to the userWallets endpoint with a five-second timeout.
 * GetBalance calls it, checks the response, its data and the wallet list in turn, and then picks
 * the wallet whose Id matches. Every failure, including its own checks, is logged and rethrown as
 * WalletIdNotFoundException carrying the original message.
 */
using System;
using System.Linq;
using Clients.IikoCard.Pos.Base;
using Clients.IikoCard.Pos.Enum;
using Clients.IikoCard.Pos.Exceptions;
using Clients.IikoCard.Pos.Extensions;
using Clients.IikoCard.Pos.Interfaces;
using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Serializers;
using Serilog;
using Method = RestSharp.Method;
using Clients.IikoCard.Pos.Models;
using LazyCache;

namespace Clients.IikoCard.Pos.Clients
{
    /// <inheritdoc />
    public sealed class GuestClient : IikoPosClientBase, IGuestClient
    {
        public GuestClient(IAuthClient authClient, IIikoCardPosConfig config, ILogger logger, IAppCache appCache)
            : base(authClient, config, logger, appCache)
        {
        }

        public decimal GetBalance(string credential, SearchScopeMode searchScope, Guid walletId)
        {
            try
            {
                var result = GetWallets(credential, searchScope);
                if (result == null)
                {
                    throw new WalletIdNotFoundException("Ответ от сервера не получен.");
                }

                var walletsData = result.Data;
                if (walletsData == null)
                {
                    throw new WalletIdNotFoundException("Получены не корректные данные.");
                }

                if (walletsData.Wallets == null || !walletsData.Wallets.Any())
                {
                    throw new WalletIdNotFoundException("The guest cannot redeem points. wallet list is empty.");
                }

                // If several wallets share the id, the first one in the server's order is used.
                var wallet = walletsData.Wallets.FirstOrDefault(item => item.Id == walletId);
                if (wallet == null)
                {
                    throw new WalletIdNotFoundException(
                        $"The guest is not allowed to write off points under the {walletId} program. Not found in the list.");
                }

                Logger.Information("Guest {Credential} can get {Balance} points from wallet {WalletId}", credential,
                    wallet.Balance, walletId);
                return wallet.Balance;
            }
            catch (Exception exception)
            {
                // This catch also wraps the exceptions thrown above, so callers see a single
                // exception type; the original stack trace is kept only in this log entry.
                Logger.Error(exception, exception.Message);
                throw new WalletIdNotFoundException(exception.Message);
            }
        }

        public RestResponse<UserWalletsData> GetWallets(string credential, SearchScopeMode searchScope)
        {
            var request = new RestRequest("//api/v2/guests/userWallets", Method.Post)
            {
                Timeout = (int)TimeSpan.FromSeconds(5).TotalMilliseconds
            };

            var body = new WalletsBody(credential, searchScope);

            request.AddJsonBody(body, ContentType.Json);
            return RestClient.Execute<UserWalletsData>(request, Logger);
        }
    }
}
