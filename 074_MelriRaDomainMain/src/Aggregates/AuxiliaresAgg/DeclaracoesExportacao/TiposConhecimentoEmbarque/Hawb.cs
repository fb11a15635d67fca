/*
 * Defines one TipoConhecimentoEmbarque value: its parameterless constructor gives the base the
 * code 3, the label "HAWB" and the HAWB enum member.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Hawb : TipoConhecimentoEmbarque
    {
        public Hawb() : base(3, "HAWB", TipoConhecimentoEmbarqueEnum.HAWB)
        {
        }
    }
}
