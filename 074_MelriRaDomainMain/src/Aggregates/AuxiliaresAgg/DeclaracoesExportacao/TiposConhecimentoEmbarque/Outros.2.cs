/*
 * Defines the "OUTROS" entry of TipoConhecimentoEmbarque, passing code 99, that label and enum
 * member Outros to the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Outros : TipoConhecimentoEmbarque
    {
        public Outros()
            : base(99, "OUTROS", TipoConhecimentoEmbarqueEnum.Outros)
        {
        }
    }
}
