/*
 * JSON model of the POS wallets response: on top of PosResponseBase, it holds the guest's user
 * data and their wallets.
 */
using System.Collections.ObjectModel;
using Clients.IikoCard.Pos.Base;
using Newtonsoft.Json;

namespace Clients.IikoCard.Pos.Models
{
    public class UserWalletsData : PosResponseBase
    {
        [JsonProperty("userData")]
        public UserData User { get; set; }

        [JsonProperty("userWallets")]
        public ReadOnlyCollection<WalletData> Wallets { get; set; }
    }
}
