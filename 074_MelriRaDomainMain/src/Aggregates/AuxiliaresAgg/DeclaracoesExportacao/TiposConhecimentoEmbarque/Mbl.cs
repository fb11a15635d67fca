/*
 * Defines one TipoConhecimentoEmbarque value: its parameterless constructor gives the base the
 * code 11, the label "MBL" and the MBL enum member.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Mbl : TipoConhecimentoEmbarque
    {
        public Mbl() : base(11, "MBL", TipoConhecimentoEmbarqueEnum.MBL)
        {
        }
    }
}
