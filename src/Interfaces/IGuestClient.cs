/*
 * Contract implemented by GuestClient: GetWallets returns the raw wallet response, and GetBalance
 * returns the balance of one wallet or throws WalletIdNotFoundException.
 */
using System;
using Clients.IikoCard.Pos.Enum;
using Clients.IikoCard.Pos.Models;
using RestSharp;

namespace Clients.IikoCard.Pos.Interfaces
{
    public interface IGuestClient
    {
        RestResponse<UserWalletsData> GetWallets(string credential, SearchScopeMode searchScope);
        decimal GetBalance(string credential, SearchScopeMode searchScope, Guid walletId);
    }
}
