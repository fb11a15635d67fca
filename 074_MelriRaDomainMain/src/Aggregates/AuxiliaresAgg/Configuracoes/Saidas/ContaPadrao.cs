/*
 * Text setting that holds the default account, built on Texto with a fixed description.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ContaPadrao : Texto
    {
        public ContaPadrao(string valor) : base(valor, "Conta padrão") { }

        /// <summary>
        /// Leaves setup to Texto.
        /// </summary>
        public ContaPadrao()
        {
        }
    }
}
