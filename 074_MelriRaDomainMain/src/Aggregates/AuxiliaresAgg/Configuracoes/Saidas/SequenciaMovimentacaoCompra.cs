/*
 * Purchase-order numbering-sequence setting built on SelecaoSequenciaMovimentacao, with two
 * constructors that take different setup paths.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Util;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SequenciaMovimentacaoCompra : SelecaoSequenciaMovimentacao
    {
        public SequenciaMovimentacaoCompra(string referencia, string descricaoReferencia) :
            base(referencia, descricaoReferencia, "Sequência de numeração para pedido de compra")
        {
        }

        /// <summary>
        /// The base parameterless constructor runs first with no description passed; EfetuarVinculo
        /// then runs, which the two-argument constructor does not call itself.
        /// </summary>
        public SequenciaMovimentacaoCompra()
        {
            this.EfetuarVinculo();
        }

    }
}
