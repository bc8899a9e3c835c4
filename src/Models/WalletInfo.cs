/*
 * JSON model for a wallet entry inside a campaign info. It holds an id, a name, an optional
 * exchange rate, the program type as an integer and an untyped refill value.
 */
using System;
using Newtonsoft.Json;

namespace Clients.IikoCard.Pos.Models
{
    public class WalletInfo
    {
        [JsonProperty("exchangeRate")]
        public int? ExchangeRate { get; set; }

        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("programType")]
        public int ProgramType { get; set; }

        [JsonProperty("refill")]
        public object Refill { get; set; }
    }
}
