/*
 * JSON model that pairs a combo specification id with a map of order item ids whose values may be
 * null.
 */
using System;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Clients.IikoCard.Pos.Models
{
    public class AvailableCombo
    {
         [JsonProperty("specificationId")]
         public Guid SpecificationId { get; set; }

         [JsonProperty("orderItemIds")]
         public ReadOnlyDictionary<Guid, Guid?> OrderItemIds { get; set; }
    }
}
