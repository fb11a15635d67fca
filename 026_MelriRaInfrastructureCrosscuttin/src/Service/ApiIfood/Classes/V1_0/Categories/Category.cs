using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.Base;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories
{
    /// <summary>
    /// A category of a catalog: its name, external code (the system's id for it), position,
    /// status, template and the items (or products) in it. The Pascal-case members are other names
    /// callers use for the same values.
    /// </summary>
    public class Category
    {
        public Category()
        {
        }

        /// <summary>
        /// A category to create, named for customers, with the system's code; the log key tells the
        /// sync log which menu it came from.
        /// </summary>
        public Category(string name, string description, string externalCode, string _logKey = null)
        {
            this.name = name;
            this.description = description;
            this.externalCode = externalCode;
            this._logKey = _logKey;
            status = nameof(Base.Status.AVAILABLE);
            template = nameof(OptionGroups.Enums.CategoryTemplate.DEFAULT);
        }

        public string id { get; set; }

        public string name { get; set; }

        public string description { get; set; }

        public string externalCode { get; set; }

        public string reference { get; set; }

        public string status { get; set; }

        public int index { get; set; }

        public string template { get; set; }

        public string visibility { get; set; }

        public bool? multipleOptions { get; set; }

        public Availability availability { get; set; }

        public Restrictions restrictions { get; set; }

        public List<CategoryItem> items { get; set; } = new List<CategoryItem>();

        public List<Product> Products { get; set; }

        public Description Description { get; set; }

        [JsonIgnore]
        public string _logKey { get; set; }

        [JsonIgnore]
        public string ExternalCode { get => externalCode; set => externalCode = value; }

        /// <summary>The position as text.</summary>
        [JsonIgnore]
        public string Index
        {
            get => index.ToString();
            set => index = int.TryParse(value, out var numero) ? numero : 0;
        }

        [JsonIgnore]
        public Status Status
        {
            get => status == nameof(Status.UNAVAILABLE) ? Status.UNAVAILABLE : Status.AVAILABLE;
            set => status = value.ToString();
        }
    }
}
