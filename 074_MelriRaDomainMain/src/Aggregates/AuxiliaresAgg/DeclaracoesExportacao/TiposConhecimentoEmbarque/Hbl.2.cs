/*
 * Defines the HBL entry of TipoConhecimentoEmbarque, passing code 12, label "HBL" and enum member
 * Hbl to the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Hbl : TipoConhecimentoEmbarque
    {
        public Hbl()
            : base(12, "HBL", TipoConhecimentoEmbarqueEnum.Hbl)
        {
        }
    }
}
