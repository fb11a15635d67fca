/*
 * Defines the "MNAO IATA" entry of TipoConhecimentoEmbarque, passing code 92, that label and enum
 * member MnaoIata to the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class MnaoIata : TipoConhecimentoEmbarque
    {
        public MnaoIata()
            : base(92, "MNAO IATA", TipoConhecimentoEmbarqueEnum.MnaoIata)
        {
        }
    }
}
