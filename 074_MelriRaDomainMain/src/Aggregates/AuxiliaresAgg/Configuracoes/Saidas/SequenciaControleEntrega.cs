/*
 * Holds one sequence choice on the SelecaoSequenciaMovimentacao base, taking a reference, its
 * description and a fixed label, or the base default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SequenciaControleEntrega : SelecaoSequenciaMovimentacao
    {
        public SequenciaControleEntrega(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Sequência de numeração para controles de entrega")
        {
        }

        /// <summary>
        /// Passes itself to SetValorPadrao to take the default sequence.
        /// </summary>
        public SequenciaControleEntrega()
        {
            SetValorPadrao(this);
        }
    }
}
