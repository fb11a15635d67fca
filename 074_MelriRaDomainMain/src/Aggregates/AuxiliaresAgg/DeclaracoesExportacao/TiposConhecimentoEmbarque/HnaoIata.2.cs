/*
 * Defines the "HNAO IATA" entry of TipoConhecimentoEmbarque, passing code 93, that label and enum
 * member HnaoIata to the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class HnaoIata : TipoConhecimentoEmbarque
    {
        public HnaoIata()
            : base(93, "HNAO IATA", TipoConhecimentoEmbarqueEnum.HnaoIata)
        {
        }
    }
}
