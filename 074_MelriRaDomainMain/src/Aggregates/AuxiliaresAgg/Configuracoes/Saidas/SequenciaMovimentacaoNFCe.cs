/*
 * NFC-e numbering-sequence setting derived from SelecaoSequenciaMovimentacao; its two constructors
 * set it up by different routes.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Util;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SequenciaMovimentacaoNFCe : SelecaoSequenciaMovimentacao
    {
        public SequenciaMovimentacaoNFCe(string referencia, string descricaoReferencia) : 
            base(referencia, descricaoReferencia, "Sequência de numeração para nota fiscal de consumidor eletrônica (NFC-e)")
        {
        }

        /// <summary>
        /// No description reaches the base on this path; the base parameterless constructor runs,
        /// then EfetuarVinculo, which the other constructor skips.
        /// </summary>
        public SequenciaMovimentacaoNFCe()
        {
            this.EfetuarVinculo();
        }

    }
}
