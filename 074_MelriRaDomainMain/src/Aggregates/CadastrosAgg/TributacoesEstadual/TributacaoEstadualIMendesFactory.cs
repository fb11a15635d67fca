/*
 * Fluent factory for TributacaoEstadualIMendes: each Setar method stores one value and returns the
 * factory for chaining, and Criar passes those values plus the inherited Id to the entity
 * constructor.
 */
using System.Collections.Generic;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual
{
    public class TributacaoEstadualIMendesFactory : EntityBaseFactory<TributacaoEstadualIMendesFactory>
    {
        private ObjectId tributacaoEstadualReferencia;

        private IEnumerable<Regra> regras;

        public virtual TributacaoEstadualIMendesFactory SetarTributacaoEstadualReferencia(ObjectId tributacaoEstadualReferencia)
        {
            this.tributacaoEstadualReferencia = tributacaoEstadualReferencia;

            return this;
        }

        public virtual TributacaoEstadualIMendesFactory SetarRegras(IEnumerable<Regra> regras)
        {
            this.regras = regras;

            return this;
        }

        /// <summary>
        /// Setters not called leave a default ObjectId and null regras, and each call builds a new
        /// entity sharing the same regras sequence.
        /// </summary>
        public virtual TributacaoEstadualIMendes Criar()
        {
            return new TributacaoEstadualIMendes(tributacaoEstadualReferencia, regras, Id);
        }

        public TributacaoEstadualIMendesFactory()
        {
        }
    }
}
