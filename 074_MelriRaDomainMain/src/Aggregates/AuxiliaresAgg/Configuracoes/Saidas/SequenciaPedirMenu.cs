/*
 * Sequence-selection setting derived from SelecaoSequenciaMovimentacao that picks the numbering
 * sequence for orders placed through 'Pedir Menu'.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SequenciaPedirMenu : SelecaoSequenciaMovimentacao
    {
        public SequenciaPedirMenu(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Sequência de numeração para pedidos lançados pelo 'Pedir Menu'")
        {
        }
        /// <summary>
        /// With no sequence chosen the reference is null and the display text is "Nenhum", so
        /// readers of the reference must allow null.
        /// </summary>
        public SequenciaPedirMenu() : base(null, "Nenhum", "Sequência de numeração para pedidos lançados pelo 'Pedir Menu'")
        {
        }
    }
}
