/*
 * Defines the AV7 entry of TipoConhecimentoEmbarque, passing code 9, label "AV7" and enum member
 * Av7 to the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Av7 : TipoConhecimentoEmbarque
    {
        public Av7()
            : base(9, "AV7", TipoConhecimentoEmbarqueEnum.Av7)
        {
        }
    }
}
