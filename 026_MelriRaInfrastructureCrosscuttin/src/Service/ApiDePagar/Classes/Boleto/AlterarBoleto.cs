/*
 * Request for a due-date change of one slip, filled by chained Com calls and sent by ApiDePagar.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto
{
    /// <summary>
    /// Changes the due date of a slip.
    /// </summary>
    public class AlterarBoleto : IApiDePagar
    {
        public static AlterarBoleto Criar()
        {
            return new AlterarBoleto();
        }

        public string id_boleto { get; set; }

        public string data_de_vencimento { get; set; }

        public AlterarBoleto ComIdBoleto(string valor)
        {
            id_boleto = valor;
            return this;
        }

        public AlterarBoleto ComDataVencimento(string valor)
        {
            data_de_vencimento = valor;
            return this;
        }

        /// <summary>
        /// Kept out of the JSON, so the body holds only id_boleto and data_de_vencimento while the
        /// id also forms the path.
        /// </summary>
        [JsonIgnore]
        public string Endpoint => $"v2/transacoes/boleto/{id_boleto}/alteracao";
    }
}
