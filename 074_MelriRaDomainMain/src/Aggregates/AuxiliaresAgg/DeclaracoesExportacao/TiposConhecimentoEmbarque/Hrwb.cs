/*
 * Defines one TipoConhecimentoEmbarque value: its parameterless constructor gives the base the
 * code 18, the label "HRWB" and the HRWB enum member.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Hrwb : TipoConhecimentoEmbarque
    {
        public Hrwb() : base(18, "HRWB", TipoConhecimentoEmbarqueEnum.HRWB)
        {
        }
    }
}
