/*
 * Defines the AWB entry of TipoConhecimentoEmbarque. Code 1, label "AWB" and enum member Awb are
 * fixed through the base constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Awb : TipoConhecimentoEmbarque
    {
        public Awb()
            : base(1, "AWB", TipoConhecimentoEmbarqueEnum.Awb)
        {
        }
    }
}
