/*
 * Defines the MBL entry of TipoConhecimentoEmbarque, passing code 11, label "MBL" and enum member
 * Mbl to the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Mbl : TipoConhecimentoEmbarque
    {
        public Mbl()
            : base(11, "MBL", TipoConhecimentoEmbarqueEnum.Mbl)
        {
        }
    }
}
