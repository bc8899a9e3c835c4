using System;
using Clients.IikoCard.Pos.Enum;
using Newtonsoft.Json;

namespace Clients.IikoCard.Pos.Models
{
    /// <summary>
    /// Body of the getPayments request: the order and the discounts mode.
    /// </summary>
    public class PaymentsBody
    {
        public PaymentsBody(Guid orderId, DiscountsMode discountsMode)
        {
            OrderId = orderId;
            DiscountsMode = discountsMode;
        }

        [JsonProperty("orderId")]
        public Guid OrderId { get; set; }

        /// <summary>
        /// Sent as its number.
        /// </summary>
        [JsonProperty("discountsMode")]
        public DiscountsMode DiscountsMode { get; set; }
    }
}
