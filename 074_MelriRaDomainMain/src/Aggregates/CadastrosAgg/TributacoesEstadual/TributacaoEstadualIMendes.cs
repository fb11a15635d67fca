/*
 * Entity stored in the TributacoesEstadualIMendes collection that ties a set of Regra rules to
 * another record through an indexed ObjectId reference.
 */
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual
{
    [CollectionName("TributacoesEstadualIMendes")]
    public class TributacaoEstadualIMendes : EntityBase
    {

        [Index("TributacaoEstadualReferencia")]
        public virtual ObjectId TributacaoEstadualReferencia { get; protected set; }

        public virtual IEnumerable<Regra> Regras { get; protected set; }

        /// <summary>
        /// The id defaults to new ObjectId() and is handed to EntityBase, while regras is kept as
        /// passed, without a copy.
        /// </summary>
        public TributacaoEstadualIMendes(ObjectId tributacaoEstadualReferencia, IEnumerable<Regra> regras, ObjectId id = new ObjectId())
            : base(id)
        {
            TributacaoEstadualReferencia = tributacaoEstadualReferencia;
            
            Regras = regras;
        }

        public TributacaoEstadualIMendes()
        {
        }

    }
}
