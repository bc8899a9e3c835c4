/*
 * JSON model for a wallet in UserWalletsData, with an id, a name, a decimal balance and an
 * IsInteger flag.
 */
using System;
using Newtonsoft.Json;

namespace Clients.IikoCard.Pos.Models
{
    public class WalletData
    {
        [JsonProperty("balance")]
        public decimal Balance { get; set; }

        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("isInteger")]
        public bool IsInteger { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
