/*
 * JSON model for guest data: birthday, names, phone, an untyped referrer and sex as an integer.
 * Birthday is a non-nullable DateTime, so a missing field deserializes as DateTime.MinValue.
 */
using System;
using Newtonsoft.Json;

namespace Clients.IikoCard.Pos.Models
{
    public class UserData
    {
        [JsonProperty("birthday")]
        public DateTime Birthday { get; set; }

        [JsonProperty("fullName")]
        public string FullName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("referrer")]
        public object Referrer { get; set; }

        [JsonProperty("sex")]
        public int Sex { get; set; }
    }
}
