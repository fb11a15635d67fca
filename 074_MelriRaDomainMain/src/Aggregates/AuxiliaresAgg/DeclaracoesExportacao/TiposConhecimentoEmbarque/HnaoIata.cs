/*
 * Defines one TipoConhecimentoEmbarque value with code 93. Its label "HNAO IATA" has a space, but
 * the enum member HNAOIATA does not.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class HnaoIata : TipoConhecimentoEmbarque
    {
        public HnaoIata() : base(93, "HNAO IATA", TipoConhecimentoEmbarqueEnum.HNAOIATA)
        {
        }
    }
}
