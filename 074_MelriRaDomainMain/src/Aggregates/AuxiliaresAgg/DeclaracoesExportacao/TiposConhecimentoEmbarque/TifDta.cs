/*
 * Defines one TipoConhecimentoEmbarque value with code 19. Its label "TIF/DTA" has a slash, which
 * the enum member TIFDTA omits.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class TifDta : TipoConhecimentoEmbarque
    {
        public TifDta() : base(19, "TIF/DTA", TipoConhecimentoEmbarqueEnum.TIFDTA)
        {
        }
    }
}
