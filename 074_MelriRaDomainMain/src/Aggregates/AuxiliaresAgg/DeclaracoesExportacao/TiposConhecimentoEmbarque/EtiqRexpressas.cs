/*
 * Defines one TipoConhecimentoEmbarque value with code 7. Its label "ETIQ. REXPRESSAS" keeps the
 * period and space, which the enum member ETIQREXPRESSAS drops.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class EtiqRexpressas : TipoConhecimentoEmbarque
    {
        public EtiqRexpressas() : base(7, "ETIQ. REXPRESSAS", TipoConhecimentoEmbarqueEnum.ETIQREXPRESSAS)
        {
        }
    }
}
