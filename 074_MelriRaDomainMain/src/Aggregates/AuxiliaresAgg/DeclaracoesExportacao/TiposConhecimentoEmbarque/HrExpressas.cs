/*
 * Defines one TipoConhecimentoEmbarque value with code 8. Its label "HR. EXPRESSAS" has
 * punctuation and a space that the enum member HREXPRESSAS omits.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class HrExpressas : TipoConhecimentoEmbarque
    {
        public HrExpressas() : base(8, "HR. EXPRESSAS", TipoConhecimentoEmbarqueEnum.HREXPRESSAS)
        {
        }
    }
}
