/*
 * Defines one TipoConhecimentoEmbarque value with code 92. Its label "MNAO IATA" has a space, but
 * the enum member MNAOIATA does not.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class MnaoIata : TipoConhecimentoEmbarque
    {
        public MnaoIata() : base(92, "MNAO IATA", TipoConhecimentoEmbarqueEnum.MNAOIATA)
        {
        }
    }
}
