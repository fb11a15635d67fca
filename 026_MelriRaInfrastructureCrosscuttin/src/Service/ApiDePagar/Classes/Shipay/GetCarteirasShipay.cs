using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay
{
    /// <summary>
    /// Reads the digital wallets the company has on the Pix/wallet gateway (Shipay) through the platform.
    /// </summary>
    public class GetCarteirasShipay : IApiDePagar
    {
        public static GetCarteirasShipay Criar()
        {
            return new GetCarteirasShipay();
        }

        [JsonIgnore]
        public string Endpoint => "v2/transacoes/shipay/carteiras";
    }
}
