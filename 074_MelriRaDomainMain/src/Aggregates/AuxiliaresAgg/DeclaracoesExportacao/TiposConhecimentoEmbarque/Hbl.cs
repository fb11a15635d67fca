/*
 * Defines one TipoConhecimentoEmbarque value: its parameterless constructor gives the base the
 * code 12, the label "HBL" and the HBL enum member.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Hbl : TipoConhecimentoEmbarque
    {
        public Hbl() : base(12, "HBL", TipoConhecimentoEmbarqueEnum.HBL)
        {
        }
    }
}
