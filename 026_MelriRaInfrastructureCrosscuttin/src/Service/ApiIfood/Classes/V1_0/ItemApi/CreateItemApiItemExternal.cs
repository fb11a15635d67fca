using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi
{
    /// <summary>
    /// The outside classification of a contracted item: class, subclass and value.
    /// </summary>
    public class CreateItemApiItemExternal
    {
        [JsonProperty("class")]
        public string @class { get; set; }

        public string subclass { get; set; }

        public string value { get; set; }
    }
}
