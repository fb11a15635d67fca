/*
 * Sequence-selection setting derived from SelecaoSequenciaMovimentacao that picks the numbering
 * sequence for orders placed at the self-service kiosk.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SequenciaTotemAutoatendimento : SelecaoSequenciaMovimentacao
    {
        public SequenciaTotemAutoatendimento(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Sequência de numeração para pedidos lançados pelo totem de autoatendimento")
        {
        }

        /// <summary>
        /// With no sequence chosen the reference is null and the display text is "Nenhum", so any
        /// code reading the reference has to handle null.
        /// </summary>
        public SequenciaTotemAutoatendimento() : base(null, "Nenhum", "Sequência de numeração para pedidos lançados pelo totem de autoatendimento")
        {
        }
    }
}
