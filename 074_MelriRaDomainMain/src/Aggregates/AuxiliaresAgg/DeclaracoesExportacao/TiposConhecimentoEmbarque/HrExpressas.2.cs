/*
 * Defines the "HR. EXPRESSAS" entry of TipoConhecimentoEmbarque, passing code 8, that label and
 * enum member HrExpressas to the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class HrExpressas : TipoConhecimentoEmbarque
    {
        public HrExpressas()
            : base(8, "HR. EXPRESSAS", TipoConhecimentoEmbarqueEnum.HrExpressas)
        {
        }
    }
}
