/*
 * Defines the "R. EXPRESSAS" entry of TipoConhecimentoEmbarque. Code 6, that label and enum member
 * RExpressas are handed to the base constructor and stay fixed.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class RExpressas : TipoConhecimentoEmbarque
    {
        public RExpressas()
            : base(6, "R. EXPRESSAS", TipoConhecimentoEmbarqueEnum.RExpressas)
        {
        }
    }
}
