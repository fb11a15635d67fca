namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// The share of a discount paid by one sponsor (the marketplace, the merchant or a partner).
    /// </summary>
    public class SponsorshipValue
    {
        /// <summary>IFOOD, MERCHANT or the partner's name.</summary>
        public string name { get; set; }

        public decimal value { get; set; }

        public string ObterNome()
        {
            switch (name)
            {
                case "IFOOD": return "iFood";
                case "MERCHANT": return "Estabelecimento";
                default: return name;
            }
        }
    }
}
