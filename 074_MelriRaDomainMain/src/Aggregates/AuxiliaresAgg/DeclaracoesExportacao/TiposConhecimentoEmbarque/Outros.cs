/*
 * Defines one TipoConhecimentoEmbarque value: its parameterless constructor gives the base the
 * code 99, the label "OUTROS" and the OUTROS enum member.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Outros : TipoConhecimentoEmbarque
    {
        public Outros() : base(99, "OUTROS", TipoConhecimentoEmbarqueEnum.OUTROS)
        {
        }
    }
}
