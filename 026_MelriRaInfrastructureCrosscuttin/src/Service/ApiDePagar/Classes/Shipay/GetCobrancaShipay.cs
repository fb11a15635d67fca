/*
 * Builds the read request for one wallet charge: ComIdCobranca sets the id and returns the same
 * object.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay
{
    /// <summary>
    /// Reads a wallet charge.
    /// </summary>
    public class GetCobrancaShipay : IApiDePagar
    {
        public static GetCobrancaShipay Criar()
        {
            return new GetCobrancaShipay();
        }

        public string id_cobranca { get; set; }

        public GetCobrancaShipay ComIdCobranca(string valor)
        {
            id_cobranca = valor;
            return this;
        }

        /// <summary>
        /// The id forms the last path segment; a null id leaves it empty and reads the charges path
        /// itself.
        /// </summary>
        [JsonIgnore]
        public string Endpoint => $"v2/transacoes/shipay/cobrancas/{id_cobranca}";
    }
}
