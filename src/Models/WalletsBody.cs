using Clients.IikoCard.Pos.Enum;
using Newtonsoft.Json;

namespace Clients.IikoCard.Pos.Models
{
    /// <summary>
    /// Body of the userWallets request: the guest's credential and where to search for it.
    /// </summary>
    public class WalletsBody
    {
        public WalletsBody(string credential, SearchScopeMode searchScope)
        {
            Credential = credential;
            SearchScope = searchScope;
        }

        [JsonProperty("credential")]
        public string Credential { get; set; }

        /// <summary>
        /// Sent as its number.
        /// </summary>
        [JsonProperty("searchScope")]
        public SearchScopeMode SearchScope { get; set; }
    }
}
