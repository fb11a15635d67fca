/*
 * Defines the "TIF/DTA" entry of TipoConhecimentoEmbarque, passing code 19, that label and enum
 * member TifDta to the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class TifDta : TipoConhecimentoEmbarque
    {
        public TifDta()
            : base(19, "TIF/DTA", TipoConhecimentoEmbarqueEnum.TifDta)
        {
        }
    }
}
