/*
 * Holds one sequence choice on the SelecaoSequenciaMovimentacao base, built from a reference, its
 * description and a fixed label, or from the base default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SequenciaMovimentacaoNFCeContingencia : SelecaoSequenciaMovimentacao
    {
        public SequenciaMovimentacaoNFCeContingencia(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Sequência de numeração para nota fiscal de consumidor eletrônica (NFC-e) em contingência")
        {
        }

        /// <summary>
        /// Passes itself to the inherited SetValorPadrao so the base assigns the default sequence.
        /// </summary>
        public SequenciaMovimentacaoNFCeContingencia()
        {
            SetValorPadrao(this);
        }
    }
}
