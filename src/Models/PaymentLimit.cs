/*
 * JSON model for the minimum and maximum sum allowed for a payment.
 */
using Newtonsoft.Json;

namespace Clients.IikoCard.Pos.Models
{
    public class PaymentLimit
    {
        [JsonProperty("maxSum")]
        public decimal MaxSum { get; set; }

        [JsonProperty("minSum")]
        public decimal MinSum { get; set; }
    }
}
