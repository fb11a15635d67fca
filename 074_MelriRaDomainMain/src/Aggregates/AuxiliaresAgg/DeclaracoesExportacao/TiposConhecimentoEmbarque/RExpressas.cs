/*
 * Defines one TipoConhecimentoEmbarque value with code 6. Its label "R. EXPRESSAS" keeps the
 * period and space, which the enum member REXPRESSAS drops.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class RExpressas : TipoConhecimentoEmbarque
    {
        public RExpressas() : base(6, "R. EXPRESSAS", TipoConhecimentoEmbarqueEnum.REXPRESSAS)
        {
        }
    }
}
