namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay
{
    /// <summary>
    /// A wallet charge as the platform answers it: ids, QR code (image and text), deep link, status, total (text), wallet and the wallet's payment id, and the error, if any.
    /// </summary>
    public class CobrancaShipayResponse
    {
        public string id { get; set; }

        public string order_ref { get; set; }

        public string qr_code { get; set; }

        public string qr_code_text { get; set; }

        public string deep_link { get; set; }

        public string status { get; set; }

        public string total { get; set; }

        public string wallet { get; set; }

        public string wallet_payment_id { get; set; }

        public string erro { get; set; }
    }
}
