/*
 * Picks the numbering sequence for purchase quotations on top of SelecaoSequenciaMovimentacao; the
 * constructor forwards the sequence reference, its description and a fixed description to that
 * base.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class SequenciaMovimentacaoCotacao : SelecaoSequenciaMovimentacao
    {
        public SequenciaMovimentacaoCotacao(string referencia, string descricaoReferencia)
            : base(referencia, descricaoReferencia, "Sequência de numeração para cotação de compra")
        {
        }
        /// <summary>
        /// Calls the base's parameterless constructor, so this class leaves the reference and both
        /// descriptions unset.
        /// </summary>
        public SequenciaMovimentacaoCotacao()
        {
        }
    }
}
