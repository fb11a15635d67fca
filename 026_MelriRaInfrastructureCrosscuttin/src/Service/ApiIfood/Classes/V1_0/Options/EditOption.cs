using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Shifts;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Options
{
    /// <summary>
    /// The fields of an option to change: status, price and the times it is offered.
    /// </summary>
    public class EditOption
    {
        public string id { get; set; }

        public string status { get; set; }

        [JsonProperty("price")]
        public Price Price { get; set; }

        public List<Shift> shifts { get; set; }
    }
}
