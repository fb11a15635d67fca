/*
 * Holds one sequence choice on the SelecaoSequenciaMovimentacao base, built from a reference, its
 * description and a fixed label, or from the base default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SequenciaMovimentacaoCTe : SelecaoSequenciaMovimentacao
    {
        public SequenciaMovimentacaoCTe(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Sequência de numeração para conhecimento de transporte eletrônico (CT-e)")
        {
        }

        /// <summary>
        /// Passes itself to SetValorPadrao for the default.
        /// </summary>
        public SequenciaMovimentacaoCTe()
        {
            SetValorPadrao(this);
        }
    }
}
