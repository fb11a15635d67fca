using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay
{
    /// <summary>
    /// Waits up to a number of seconds for a wallet charge to change, and reads it.
    /// </summary>
    public class WaitCobrancaShipay : IApiDePagar
    {
        public static WaitCobrancaShipay Criar()
        {
            return new WaitCobrancaShipay();
        }

        public string id_cobranca { get; set; }

        public int timeout { get; set; }

        public WaitCobrancaShipay ComIdCobranca(string valor)
        {
            id_cobranca = valor;
            return this;
        }

        public WaitCobrancaShipay ComTimeout(int valor)
        {
            timeout = valor;
            return this;
        }

        [JsonIgnore]
        public string Endpoint => $"v2/transacoes/shipay/cobrancas/{id_cobranca}/aguardar?timeout={timeout}";
    }
}
