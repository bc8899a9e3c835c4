/*
 * JSON model holding the results of each loyalty program and the combo categories; PaymentsData
 * reads it from the loyatyResult field.
 */
using System.Collections.ObjectModel;

using Newtonsoft.Json;

namespace Clients.IikoCard.Pos.Models
{
    public class LoyatyResult
    {
        [JsonProperty("programResults")]
        public ReadOnlyCollection<LoyaltyProgramResult> ProgramResults { get; set; }

        [JsonProperty("comboCategories")]
        public ReadOnlyCollection<ComboCategory> ComboCategories { get; set; }
    }
}
