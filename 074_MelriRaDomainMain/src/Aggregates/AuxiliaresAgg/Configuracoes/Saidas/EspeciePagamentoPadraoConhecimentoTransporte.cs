/*
 * Text setting that holds the default payment type for transport documents, built on Texto.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class EspeciePagamentoPadraoConhecimentoTransporte : Texto
    {
        /// <summary>
        /// Uses the same description text as EspeciePagamentoPadrao, so only the type tells the two
        /// apart.
        /// </summary>
        public EspeciePagamentoPadraoConhecimentoTransporte(string valor) : base(valor, "Espécie de pagamento padrão") { }

        public EspeciePagamentoPadraoConhecimentoTransporte() 
        {
        }
    }
}
