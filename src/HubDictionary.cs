/*
 * Data shape for a dictionary entry serialized with System.Text.Json, each property bound to the
 * JSON key named in its attribute.
 */
using System.Text.Json.Serialization;

namespace EvviTia
{
    public class HubDictionary
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("description")]
        public string Description { get; set; }

        [JsonPropertyName("language_tag")]
        public string LanguageTag { get; set; }
    }
}
