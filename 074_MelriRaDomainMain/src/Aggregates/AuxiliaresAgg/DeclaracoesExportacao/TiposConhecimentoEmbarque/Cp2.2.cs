/*
 * Defines the CP2 entry of TipoConhecimentoEmbarque, passing code 20, label "CP2" and enum member
 * Cp2 to the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Cp2 : TipoConhecimentoEmbarque
    {
        public Cp2()
            : base(20, "CP2", TipoConhecimentoEmbarqueEnum.Cp2)
        {
        }
    }
}
