/*
 * Base entity for the four reference-specific grade subtypes, marked with the
 * TributacoesIMendesSaneamentoGrade collection name. It holds a Grupo that only this class
 * hierarchy can reassign.
 */
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    [CollectionName("TributacoesIMendesSaneamentoGrade")]
    public class TributacaoIMendesSaneamentoGradeBase : EntityBase
    {
        /// <summary>
        /// The id defaults to default(ObjectId) and goes to EntityBase before Grupo is stored.
        /// </summary>
        public TributacaoIMendesSaneamentoGradeBase(Grupo grupo, ObjectId id = default(ObjectId))
            : base(id)
        {
            this.Grupo = grupo;
        }

        /// <summary>
        /// Leaves Grupo null.
        /// </summary>
        public TributacaoIMendesSaneamentoGradeBase()
        {
        }

        public virtual Grupo Grupo { get; protected set; }
    }
}
