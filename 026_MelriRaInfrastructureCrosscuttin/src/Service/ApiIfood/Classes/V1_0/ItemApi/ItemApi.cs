using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi
{
    /// <summary>
    /// A market item as the ingestion answers it: its id, the batch (uuid) it was taken in, its codes and channels.
    /// </summary>
    public class ItemApi
    {
        public string id { get; set; }

        [JsonIgnore]
        public string Id { get => id; set => id = value; }

        public string uuid { get; set; }

        public string barcode { get; set; }

        public string externalCode { get; set; }

        public string name { get; set; }

        public List<string> channels { get; set; }
    }
}
