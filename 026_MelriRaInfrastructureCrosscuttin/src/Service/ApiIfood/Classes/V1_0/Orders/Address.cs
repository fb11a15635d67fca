/*
 * Holds a delivery address as plain string properties with no logic. formattedAddress sits beside
 * the separate street, number and other parts, and each property stays null unless something sets
 * it.
 */
namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// A delivery address as the marketplace sends it.
    /// </summary>
    public class Address
    {
        public string streetName { get; set; }

        public string streetNumber { get; set; }

        public string formattedAddress { get; set; }

        public string neighborhood { get; set; }

        public string complement { get; set; }

        public string reference { get; set; }

        public string postalCode { get; set; }

        public string city { get; set; }

        public string state { get; set; }

        public string country { get; set; }
    }
}
