using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.Base;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Options;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups
{
    /// <summary>
    /// A group of options offered with a product (complements, notes): its name, limits, status,
    /// position and options. The Pascal-case members are other names callers use for the same
    /// values; Options holds the products offered as options when a group is built locally.
    /// </summary>
    public class OptionGroup
    {
        public string id { get; set; }

        public string name { get; set; }

        public string externalCode { get; set; }

        public string status { get; set; }

        public int index { get; set; }

        public int minimum { get; set; }

        public int maximum { get; set; }

        public string UpdateKey { get; set; }

        public List<Option> options { get; set; }

        public Product ProductService { get; set; }

        [JsonIgnore]
        public List<Product> Options { get; set; }

        [JsonIgnore]
        public string ExternalCode { get => externalCode; set => externalCode = value; }

        [JsonIgnore]
        public string Description { get => name; set => name = value; }

        [JsonIgnore]
        public int Min { get => minimum; set => minimum = value; }

        [JsonIgnore]
        public int Max { get => maximum; set => maximum = value; }

        [JsonIgnore]
        public int Index { get => index; set => index = value; }

        [JsonIgnore]
        public Status Status
        {
            get => status == nameof(Status.UNAVAILABLE) ? Status.UNAVAILABLE : Status.AVAILABLE;
            set => status = value.ToString();
        }
    }
}
