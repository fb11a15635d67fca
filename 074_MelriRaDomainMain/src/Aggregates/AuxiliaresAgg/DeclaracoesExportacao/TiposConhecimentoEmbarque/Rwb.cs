/*
 * Defines one TipoConhecimentoEmbarque value: its parameterless constructor gives the base the
 * code 17, the label "RWB" and the RWB enum member.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Rwb : TipoConhecimentoEmbarque
    {
        public Rwb() : base(17, "RWB", TipoConhecimentoEmbarqueEnum.RWB)
        {
        }
    }
}
