/*
 * Defines the RWB entry of TipoConhecimentoEmbarque, passing code 17, label "RWB" and enum member
 * Rwb to the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Rwb : TipoConhecimentoEmbarque
    {
        public Rwb()
            : base(17, "RWB", TipoConhecimentoEmbarqueEnum.Rwb)
        {
        }
    }
}
