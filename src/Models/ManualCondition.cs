/*
 * JSON model for a manual condition, with its id, its name and whether it is activated.
 */
using System;
using Newtonsoft.Json;

namespace Clients.IikoCard.Pos.Models
{
    public class ManualCondition
    {
        [JsonProperty("Id")]
        public Guid Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("isActivated")]
        public bool IsActivated { get; set; }
    }
}
