/*
 * Grade subtype that adds only the indexed TributacaoEstadualReferencia id, which only the class
 * hierarchy can set.
 */
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    public class TributacaoIMendesSaneamentoGradeEstadual : TributacaoIMendesSaneamentoGradeBase
    {                
        [Index("TributacaoEstadualReferencia")]
        public virtual ObjectId TributacaoEstadualReferencia { get; protected set; }
    }
}
