/*
 * Holds a product as it is read from or written to the catalog API in JSON. Only the lower-case
 * properties are serialized. Each Pascal-case property is [JsonIgnore] and reads and writes the
 * matching lower-case one, so both names share one value and the JSON keeps a single key. Status
 * turns the status text into a Status value and back.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.Base;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products
{
    /// <summary>
    /// A product of a merchant: its texts, image, EAN, external code (the system's id for it),
    /// price, stock, status and the categories and option groups it is linked to. The Pascal-case
    /// members are other names callers use for the same values.
    /// </summary>
    public class Product
    {
        public string id { get; set; }

        public string productId { get; set; }

        public string uniqueId { get; set; }

        public string reference { get; set; }

        public string name { get; set; }

        public string description { get; set; }

        public string externalCode { get; set; }

        public string ean { get; set; }

        public string image { get; set; }

        public string serving { get; set; }

        public List<string> dietaryRestrictions { get; set; }

        public string status { get; set; }

        public string statusInfo { get; set; }

        /// <summary>
        /// This is stored apart from status; the Status property reads only status, not this flag.
        /// </summary>
        public bool available { get; set; }

        public string resourceClassName { get; set; }

        /// <summary>
        /// This is not nullable, so JSON without the field leaves DateTime.MinValue.
        /// </summary>
        public DateTime createdAt { get; set; }

        public DateTime updatedAt { get; set; }

        public List<string> logs { get; set; }

        public TagProduct[] tags { get; set; }

        public ProductStock stock { get; set; }

        public ProductPdv pdv { get; set; }

        public List<ProductResource> resources { get; set; }

        public int index { get; set; }

        public string integrationCode { get; set; }

        public Price price { get; set; }

        public List<RelatedOptionGroup> relatedOptionGroups { get; set; }

        public List<RelatedCategory> relatedCategories { get; set; }

        [JsonIgnore]
        public string ExternalCode { get => externalCode; set => externalCode = value; }

        [JsonIgnore]
        public string ProductId { get => productId; set => productId = value; }

        [JsonIgnore]
        public int Index { get => index; set => index = value; }

        [JsonIgnore]
        public string IntegrationCode { get => integrationCode; set => integrationCode = value; }

        [JsonIgnore]
        public Price Price { get => price; set => price = value; }

        [JsonIgnore]
        public List<RelatedOptionGroup> RelatedOptionGroups { get => relatedOptionGroups; set => relatedOptionGroups = value; }

        [JsonIgnore]
        public List<RelatedCategory> RelatedCategories { get => relatedCategories; set => relatedCategories = value; }

        /// <summary>
        /// Only the exact text UNAVAILABLE reads as UNAVAILABLE. Null, empty or any other text,
        /// such as "unavailable" or "INACTIVE", reads as AVAILABLE.
        /// </summary>
        [JsonIgnore]
        public Status Status
        {
            get => status == nameof(Status.UNAVAILABLE) ? Status.UNAVAILABLE : Status.AVAILABLE;
            // Setting this stores value.ToString(), so the serialized status holds that name, for
            // example UNAVAILABLE.
            set => status = value.ToString();
        }
    }
}
