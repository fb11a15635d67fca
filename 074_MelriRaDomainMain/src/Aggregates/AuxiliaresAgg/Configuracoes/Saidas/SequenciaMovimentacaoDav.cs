/*
 * Numbering-sequence setting for the DAV document, a SelecaoSequenciaMovimentacao whose
 * constructors choose between a fixed description and EfetuarVinculo.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Util;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SequenciaMovimentacaoDav : SelecaoSequenciaMovimentacao
    {
        /// <summary>
        /// Only the reference and its description come from the caller; the third base argument is
        /// always this fixed text.
        /// </summary>
        public SequenciaMovimentacaoDav(string referencia, string descricaoReferencia) :
            base(referencia, descricaoReferencia, "Sequência de numeração para documento auxiliar de venda (DAV)")
        {
        }

        public SequenciaMovimentacaoDav()
        {
            this.EfetuarVinculo();
        }

    }
}
