/*
 * Holds one catalog as the JSON gives it. Its lower-case fields serialize, and the Json-ignored
 * Pascal-case aliases read and write those same fields. ClientContext and Status turn the raw
 * context list and status text into single values.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.Base;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs
{
    /// <summary>
    /// A merchant's catalog (menu) for one sales context (DEFAULT for delivery), with its
    /// categories. The Pascal-case members are other names callers use for the same values.
    /// </summary>
    public class Catalog
    {
        public string catalogId { get; set; }

        public string merchantId { get; set; }

        public string name { get; set; }

        public string status { get; set; }

        public List<string> context { get; set; }

        public List<string> keywords { get; set; }

        public DateTime createdAt { get; set; }

        public DateTime modifiedAt { get; set; }

        /// <summary>
        /// Starts as an empty list so callers can add categories without a null check.
        /// </summary>
        public List<Category> categories { get; set; } = new List<Category>();

        [JsonIgnore]
        public string CatalogId { get => catalogId; set => catalogId = value; }

        [JsonIgnore]
        public string MerchantId { get => merchantId; set => merchantId = value; }

        [JsonIgnore]
        public string Name { get => name; set => name = value; }

        [JsonIgnore]
        public DateTime CreatedAt { get => createdAt; set => createdAt = value; }

        [JsonIgnore]
        public DateTime UpdatedAt { get => modifiedAt; set => modifiedAt = value; }

        /// <summary>The first sales context.</summary>
        [JsonIgnore]
        public string ClientContext
        {
            // A null or empty context gives null; otherwise only the first entry counts, so
            // ["DEFAULT", "X"] reads as DEFAULT.
            get => context == null || context.Count == 0 ? null : context[0];
            // Setting replaces the whole list with one entry and drops any others; setting null
            // clears the list.
            set => context = value == null ? null : new List<string> { value };
        }

        [JsonIgnore]
        public Status Status
        {
            // Only the exact text UNAVAILABLE maps to UNAVAILABLE; null, lower-case or any other
            // text reads as AVAILABLE.
            get => status == nameof(Status.UNAVAILABLE) ? Status.UNAVAILABLE : Status.AVAILABLE;
            set => status = value.ToString();
        }
    }
}
