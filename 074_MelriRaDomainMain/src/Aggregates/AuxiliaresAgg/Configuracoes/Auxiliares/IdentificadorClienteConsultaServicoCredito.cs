/*
 * Wraps the client identifier for the credit-query service as a Texto setting, passing the value
 * and the fixed description "Identificador cliente" to the base.
 */
using System.Security.Cryptography;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares
{
    public class IdentificadorClienteConsultaServicoCredito : Texto
    {
        public IdentificadorClienteConsultaServicoCredito(string valor)
            : base(valor, "Identificador cliente")
        {
        }
        public IdentificadorClienteConsultaServicoCredito()
        {
        }
    }
}
