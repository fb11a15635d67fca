/*
 * Defines one TipoConhecimentoEmbarque value with code 91 and the label "NAO IATA". The enum
 * member passed is spelled NÂOIATA, with a circumflex.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class NaoIata : TipoConhecimentoEmbarque
    {
        public NaoIata() : base(91, "NAO IATA", TipoConhecimentoEmbarqueEnum.NÂOIATA)
        {
        }
    }
}
