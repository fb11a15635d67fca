/*
 * Defines one TipoConhecimentoEmbarque value: its parameterless constructor gives the base the
 * code 1, the label "AWB" and the AWB enum member.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Awb : TipoConhecimentoEmbarque
    {
        public Awb() : base(1, "AWB", TipoConhecimentoEmbarqueEnum.AWB)
        {
        }
    }
}
