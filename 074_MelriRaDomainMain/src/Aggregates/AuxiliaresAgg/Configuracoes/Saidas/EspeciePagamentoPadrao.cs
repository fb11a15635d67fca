/*
 * Text setting that holds the default payment type, built on Texto with a fixed description.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class EspeciePagamentoPadrao : Texto
    {
        public EspeciePagamentoPadrao(string valor) : base(valor, "Espécie de pagamento padrão") { }

        /// <summary>
        /// Sets no value or description itself.
        /// </summary>
        public EspeciePagamentoPadrao()
        {
        }
    }
}
