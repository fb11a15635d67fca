/*
 * Carries one option group of a category item as the JSON gives it, with its options and their
 * prices and shifts. min and max are plain integers that default to 0, and nothing here checks
 * them against each other or against the number of options.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Shifts;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories
{
    /// <summary>
    /// An option group of a category item: its limits, status and options.
    /// </summary>
    public class CategoryItemOptionGroups
    {
        public string id { get; set; }

        public string name { get; set; }

        public string externalCode { get; set; }

        public string status { get; set; }

        public int index { get; set; }

        public int min { get; set; }

        public int max { get; set; }

        public List<Shift> shiftsApplyOptionGroup2 { get; set; }

        public List<CategoryItemOptions> options { get; set; }
    }
}
