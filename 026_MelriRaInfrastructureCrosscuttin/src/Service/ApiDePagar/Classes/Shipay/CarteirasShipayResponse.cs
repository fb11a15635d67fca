using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay
{
    /// <summary>
    /// The digital wallets of the company.
    /// </summary>
    public class CarteirasShipayResponse
    {
        public List<CarteiraShipay> wallets { get; set; }
    }
}
