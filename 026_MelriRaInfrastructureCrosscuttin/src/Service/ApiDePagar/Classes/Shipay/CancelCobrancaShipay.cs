/*
 * Builds the cancellation request for one wallet charge: Criar starts it, ComIdCobranca sets the
 * charge id and returns the same object for chaining.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay
{
    /// <summary>
    /// Cancels a wallet charge not yet paid.
    /// </summary>
    public class CancelCobrancaShipay : IApiDePagar
    {
        public static CancelCobrancaShipay Criar()
        {
            return new CancelCobrancaShipay();
        }

        public string id_cobranca { get; set; }

        public CancelCobrancaShipay ComIdCobranca(string valor)
        {
            id_cobranca = valor;
            return this;
        }

        /// <summary>
        /// The id goes straight into the path, so set it first; a null id leaves an empty segment.
        /// </summary>
        [JsonIgnore]
        public string Endpoint => $"v2/transacoes/shipay/cobrancas/{id_cobranca}/cancelamento";
    }
}
