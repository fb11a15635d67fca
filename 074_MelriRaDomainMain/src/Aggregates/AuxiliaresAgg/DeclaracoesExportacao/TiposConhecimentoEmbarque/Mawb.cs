/*
 * Defines one TipoConhecimentoEmbarque value: its parameterless constructor gives the base the
 * code 2, the label "MAWB" and the MAWB enum member.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Mawb : TipoConhecimentoEmbarque
    {
        public Mawb() : base(2, "MAWB", TipoConhecimentoEmbarqueEnum.MAWB)
        {
        }
    }
}
