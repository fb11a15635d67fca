/*
 * Grade subtype adding the indexed TributacaoIbsCbsReferencia id; the factory builds it only when
 * the federal and Estadual references are empty.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    public class TributacaoIMendesSaneamentoGradeIbsCbs : TributacaoIMendesSaneamentoGradeBase
    {
        [Index("TributacaoIbsCbsReferencia")]
        public virtual ObjectId TributacaoIbsCbsReferencia { get; protected set; }
    }
}
