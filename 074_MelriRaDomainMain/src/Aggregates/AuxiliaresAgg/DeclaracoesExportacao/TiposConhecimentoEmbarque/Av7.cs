/*
 * Defines one TipoConhecimentoEmbarque value: its parameterless constructor gives the base the
 * code 9, the label "AV7" and the AV7 enum member.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Av7 : TipoConhecimentoEmbarque
    {
        public Av7() : base(9, "AV7", TipoConhecimentoEmbarqueEnum.AV7)
        {
        }
    }
}
