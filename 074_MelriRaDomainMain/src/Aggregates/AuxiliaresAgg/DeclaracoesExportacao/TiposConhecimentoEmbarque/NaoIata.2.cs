/*
 * Defines the "NAO IATA" entry of TipoConhecimentoEmbarque, passing code 91, that label and enum
 * member NaoIata to the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class NaoIata : TipoConhecimentoEmbarque
    {
        public NaoIata()
            : base(91, "NAO IATA", TipoConhecimentoEmbarqueEnum.NaoIata)
        {
        }
    }
}
