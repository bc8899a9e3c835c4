/*
 * JSON model for an upsale that holds only its suggestion text.
 */
using Newtonsoft.Json;

namespace Clients.IikoCard.Pos.Models
{
    public class Upsale
    {
        [JsonProperty("suggestionText")]
        public string SuggestionText { get; set; }
    }
}
