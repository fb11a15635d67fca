/*
 * Defines the HRWB entry of TipoConhecimentoEmbarque, passing code 18, label "HRWB" and enum
 * member Hrwb to the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Hrwb : TipoConhecimentoEmbarque
    {
        public Hrwb()
            : base(18, "HRWB", TipoConhecimentoEmbarqueEnum.Hrwb)
        {
        }
    }
}
