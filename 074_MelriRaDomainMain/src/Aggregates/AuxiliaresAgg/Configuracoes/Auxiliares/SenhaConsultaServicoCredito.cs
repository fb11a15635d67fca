/*
 * Wraps the credit-query service password as a Senha setting, passing the value and a fixed
 * description to the base.
 */
using System.Security.Cryptography;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares
{
    public class SenhaConsultaServicoCredito : Senha
    {
        /// <summary>
        /// Shares the description "Senha" with SenhaEmail, so the description alone does not tell
        /// the two apart.
        /// </summary>
        public SenhaConsultaServicoCredito(string valor)
            : base(valor, "Senha")
        {
        }
        public SenhaConsultaServicoCredito()
        {
        }
    }
}
