/*
 * Builds the refund request for one paid wallet charge: ComIdCobranca sets the id and returns the
 * same object.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay
{
    /// <summary>
    /// Refunds a paid wallet charge.
    /// </summary>
    public class RefundCobrancaShipay : IApiDePagar
    {
        public static RefundCobrancaShipay Criar()
        {
            return new RefundCobrancaShipay();
        }

        public string id_cobranca { get; set; }

        public RefundCobrancaShipay ComIdCobranca(string valor)
        {
            id_cobranca = valor;
            return this;
        }

        /// <summary>
        /// The id goes into the refund path, so set it before reading Endpoint; a null id leaves an
        /// empty segment.
        /// </summary>
        [JsonIgnore]
        public string Endpoint => $"v2/transacoes/shipay/cobrancas/{id_cobranca}/estorno";
    }
}
