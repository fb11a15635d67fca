/*
 * Defines the "ETIQ. REXPRESSAS" entry of TipoConhecimentoEmbarque, passing code 7, that label and
 * enum member EtiqRexpressas to the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class EtiqRexpressas : TipoConhecimentoEmbarque
    {
        public EtiqRexpressas()
            : base(7, "ETIQ. REXPRESSAS", TipoConhecimentoEmbarqueEnum.EtiqRexpressas)
        {
        }
    }
}
