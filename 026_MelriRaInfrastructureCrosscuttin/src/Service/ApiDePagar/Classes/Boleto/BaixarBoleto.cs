/*
 * Request that writes one slip off, posted by ApiDePagar.EfetuarBaixaBoleto.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto
{
    /// <summary>
    /// Writes a slip off (cancels it at the bank).
    /// </summary>
    public class BaixarBoleto : IApiDePagar
    {
        public static BaixarBoleto Criar()
        {
            return new BaixarBoleto();
        }

        public string id_boleto { get; set; }

        public BaixarBoleto ComIdBoleto(string valor)
        {
            id_boleto = valor;
            return this;
        }

        /// <summary>
        /// Kept out of the JSON body; the id appears both in the path and as id_boleto.
        /// </summary>
        [JsonIgnore]
        public string Endpoint => $"v2/transacoes/boleto/{id_boleto}/baixa";
    }
}
