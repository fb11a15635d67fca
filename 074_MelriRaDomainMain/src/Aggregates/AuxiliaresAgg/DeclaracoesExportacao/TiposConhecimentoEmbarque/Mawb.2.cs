/*
 * Defines the MAWB entry of TipoConhecimentoEmbarque, passing code 2, label "MAWB" and enum member
 * Mawb to the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Mawb : TipoConhecimentoEmbarque
    {
        public Mawb()
            : base(2, "MAWB", TipoConhecimentoEmbarqueEnum.Mawb)
        {
        }
    }
}
