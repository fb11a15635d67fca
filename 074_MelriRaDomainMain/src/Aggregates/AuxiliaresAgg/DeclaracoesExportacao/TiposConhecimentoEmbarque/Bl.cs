/*
 * Defines one TipoConhecimentoEmbarque value: its parameterless constructor gives the base the
 * code 10, the label "BL" and the BL enum member.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Bl : TipoConhecimentoEmbarque
    {
        public Bl() : base(10, "BL", TipoConhecimentoEmbarqueEnum.BL)
        {
        }
    }
}
