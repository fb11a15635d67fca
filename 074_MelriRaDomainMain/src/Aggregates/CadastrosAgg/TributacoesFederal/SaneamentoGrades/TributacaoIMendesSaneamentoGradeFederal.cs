/*
 * Grade subtype that adds only the indexed TributacaoFederalReferencia id; the factory checks for
 * it first.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    public class TributacaoIMendesSaneamentoGradeFederal : TributacaoIMendesSaneamentoGradeBase
    {        
        [Index("TributacaoFederalReferencia")]
        public virtual ObjectId TributacaoFederalReferencia { get; protected set; }
    }
}
