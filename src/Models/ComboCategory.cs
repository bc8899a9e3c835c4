/*
 * JSON model for a combo category with an id and a name.
 */
using System;
using Newtonsoft.Json;

namespace Clients.IikoCard.Pos.Models
{
    public class ComboCategory
    {
         [JsonProperty("Id")]
         public Guid Id { get; set; }

         [JsonProperty("name")]
         public string Name { get; set; }
    }
}
