namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay
{
    /// <summary>
    /// The customer of a wallet charge.
    /// </summary>
    public class BuyerCobrancaShipay
    {
        public string cpf { get; set; }

        public string email { get; set; }

        public string first_name { get; set; }

        public string last_name { get; set; }

        public string phone { get; set; }
    }
}
