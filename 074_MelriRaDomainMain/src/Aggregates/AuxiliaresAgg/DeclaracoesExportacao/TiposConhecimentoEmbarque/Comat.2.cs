/*
 * Defines the COMAT entry of TipoConhecimentoEmbarque, passing code 4, label "COMAT" and enum
 * member Comat to the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Comat : TipoConhecimentoEmbarque
    {
        public Comat()
            : base(4, "COMAT", TipoConhecimentoEmbarqueEnum.Comat)
        {
        }
    }
}
