/*
 * Defines one TipoConhecimentoEmbarque value: its parameterless constructor gives the base the
 * code 20, the label "CP2" and the CP2 enum member.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Cp2 : TipoConhecimentoEmbarque
    {
        public Cp2() : base(20, "CP2", TipoConhecimentoEmbarqueEnum.CP2)
        {
        }
    }
}
