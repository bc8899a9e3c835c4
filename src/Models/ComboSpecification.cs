/*
 * JSON model for a combo specification. It holds the source action, an optional category, a name,
 * and the price change given as a PriceModificationType plus a decimal amount. Groups maps to the
 * empty ComboGroup type.
 */
using System;
using Clients.IikoCard.Pos.Enum;
using Newtonsoft.Json;

namespace Clients.IikoCard.Pos.Models
{
    public class ComboSpecification
    {
        [JsonProperty("sourceActionId")]
        public Guid SourceActionId { get; set; }

        [JsonProperty("categoryId")]
        public Guid? CategoryId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("priceModificationType")]
        public PriceModificationType PriceModificationType { get; set; }

        [JsonProperty("priceModification")]
        public decimal PriceModification { get; set; }

        [JsonProperty("groups")]
        public ComboGroup Groups { get; set; }
    }
}
