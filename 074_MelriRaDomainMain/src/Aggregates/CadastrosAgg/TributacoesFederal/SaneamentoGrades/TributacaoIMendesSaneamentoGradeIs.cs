/*
 * Grade subtype adding the indexed TributacaoIsReferencia id; the factory falls back to it when
 * none of the other three references is set.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    public class TributacaoIMendesSaneamentoGradeIs : TributacaoIMendesSaneamentoGradeBase
    {                
        [Index("TributacaoIsReferencia")]
        public virtual ObjectId TributacaoIsReferencia { get; protected set; }
    }
}
