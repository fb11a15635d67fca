/*
 * Defines the CRT entry of TipoConhecimentoEmbarque, passing code 13, label "CRT" and enum member
 * Crt to the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Crt : TipoConhecimentoEmbarque
    {
        public Crt()
            : base(13, "CRT", TipoConhecimentoEmbarqueEnum.Crt)
        {
        }
    }
}
