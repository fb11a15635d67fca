/*
 * Holds a selection whose reference identifies a SequenciaMovimentacao.
 * AtualizarDescricaoReferencia refreshes the stored description by looking the sequence up through
 * a function the caller supplies.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos
{
    using System;

    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;

    using MongoDB.Bson;

    public class SelecaoSequenciaMovimentacao : Selecao
    {
        #region CONSTRUCTORS

        /// <summary>
        /// Runs the parameterless base constructors and then sets the title through the protected
        /// Titulo setter, instead of passing it to a base constructor.
        /// </summary>
        public SelecaoSequenciaMovimentacao(string referencia, string descricaoReferencia, string titulo)
        {
            this.Referencia = referencia;
            this.DescricaoReferencia = descricaoReferencia;
            this.Titulo = titulo;
        }

        public SelecaoSequenciaMovimentacao()
        {
        }

        #endregion CONSTRUCTORS

        #region METHODS

        public virtual void AtualizarDescricaoReferencia(Func<ObjectId, SequenciaMovimentacao> func)
        {
            if (!this.IsValid)
            {
                return;
            }

            var sequencia = func(this.ReferenciaObjectId);
            // If the lookup returns null, or its Descricao is null, the previous description
            // stays.
            this.DescricaoReferencia = sequencia?.Descricao ?? this.DescricaoReferencia;
        }

        #endregion METHODS
    }
}
