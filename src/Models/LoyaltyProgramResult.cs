/*
 * JSON model for one loyalty program's result. It groups discounts, upsale suggestions, free
 * product groups, combo specifications, available combos, manual conditions and external discount
 * codes, plus a flag for certificate activation. LoyaltyOperation and FreeProductsGroup declare no
 * properties, so their elements deserialize as empty objects.
 */
using System;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Clients.IikoCard.Pos.Models
{
    public class LoyaltyProgramResult
    {
        /// <summary>
        /// The property is named Id, but it is read from the marketingCampaignId field.
        /// </summary>
        [JsonProperty("marketingCampaignId")]
        public Guid Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("discounts")]
        public ReadOnlyCollection<LoyaltyOperation> Discounts { get; set; }

        [JsonProperty("upsales")]
        public ReadOnlyCollection<Upsale> Upsales { get; set; }

        [JsonProperty("freeProducts")]
        public ReadOnlyCollection<FreeProductsGroup> FreeProducts { get; set; }

        [JsonProperty("combos")]
        public ReadOnlyCollection<ComboSpecification> Combos { get; set; }

        [JsonProperty("availableCombo")]
        public ReadOnlyCollection<AvailableCombo> AvailableCombo { get; set; }
        [JsonProperty("manualConditions")]
        public ReadOnlyCollection<ManualCondition> ManualConditions { get; set; }

        [JsonProperty("needActivateCertificate")]
        public bool NeedActivateCertificate { get; set; }

        [JsonProperty("externalDiscountCodes")]
        public ReadOnlyCollection<string> ExternalDiscountCodes { get; set; }
    }
}
