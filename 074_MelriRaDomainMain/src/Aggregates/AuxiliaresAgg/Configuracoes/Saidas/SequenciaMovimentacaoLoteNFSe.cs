/*
 * Holds one sequence choice on the SelecaoSequenciaMovimentacao base, built from a reference, its
 * description and a fixed label, or from the base default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SequenciaMovimentacaoLoteNFSe : SelecaoSequenciaMovimentacao
    {
        public SequenciaMovimentacaoLoteNFSe(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Sequência de numeração para o lote da nota fiscal de serviço eletrônica (NFS-e)")
        {
        }

        /// <summary>
        /// Passes itself to the inherited SetValorPadrao to apply the default.
        /// </summary>
        public SequenciaMovimentacaoLoteNFSe()
        {
            SetValorPadrao(this);
        }
    }
}
