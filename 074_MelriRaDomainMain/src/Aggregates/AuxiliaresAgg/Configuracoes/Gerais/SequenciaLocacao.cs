/*
 * Holds one selection on the SelecaoSequenciaMovimentacao base.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class SequenciaLocacao : SelecaoSequenciaMovimentacao
    {
        /// <summary>
        /// The reference and its description go to the base with fixed text naming the numbering
        /// sequence for rentals.
        /// </summary>
        public SequenciaLocacao(string referencia, string descricaoReferencia)
            : base(referencia, descricaoReferencia, "Sequência de numeração para locação")
        {
        }

        public SequenciaLocacao()
            : base()
        {
        }
    }
}
