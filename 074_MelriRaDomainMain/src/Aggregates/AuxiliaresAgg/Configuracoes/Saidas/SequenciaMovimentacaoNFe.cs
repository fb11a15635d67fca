/*
 * NF-e numbering-sequence setting on SelecaoSequenciaMovimentacao, built either with a fixed
 * description or through EfetuarVinculo.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Util;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SequenciaMovimentacaoNFe : SelecaoSequenciaMovimentacao
    {
        /// <summary>
        /// The caller supplies reference and its description; the NF-e description text passed
        /// third never varies between instances.
        /// </summary>
        public SequenciaMovimentacaoNFe(string referencia, string descricaoReferencia) : 
            base(referencia, descricaoReferencia, "Sequência de numeração para nota fiscal eletrônica (NF-e)")
        {
        }

        public SequenciaMovimentacaoNFe()
        {
            this.EfetuarVinculo();
        }

    }
}
