/*
 * JSON model, mapped with Newtonsoft.Json, for one marketing campaign the POS reports as
 * applicable. It ties the campaign to a wallet through WalletId and to wallet entries through
 * WalletInfos. PaymentLimit holds the minimum and maximum sums. Refill is left untyped as object.
 */
using System;
using System.Collections.ObjectModel;

using Newtonsoft.Json;

namespace Clients.IikoCard.Pos.Models
{
    public class ApplicableMarketingCampaignInfo
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("exchangeRate")]
        public int? ExchangeRate { get; set; }

        [JsonProperty("needVerifyGuest")]
        public bool NeedVerifyGuest { get; set; }

        [JsonProperty("order")]
        public int Order { get; set; }

        [JsonProperty("paymentLimit")]
        public PaymentLimit PaymentLimit { get; set; }

        [JsonProperty("programName")]
        public string ProgramName { get; set; }

        [JsonProperty("programType")]
        public int ProgramType { get; set; }

        [JsonProperty("refill")]
        public object Refill { get; set; }

        [JsonProperty("walletId")]
        public Guid WalletId { get; set; }

        [JsonProperty("walletInfos")]
        public ReadOnlyCollection<WalletInfo> WalletInfos { get; set; }
    }
}
