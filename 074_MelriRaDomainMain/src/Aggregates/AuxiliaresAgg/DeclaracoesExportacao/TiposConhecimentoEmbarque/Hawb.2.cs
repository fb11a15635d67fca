/*
 * Defines the HAWB entry of TipoConhecimentoEmbarque, passing code 3, label "HAWB" and enum member
 * Hawb to the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Hawb : TipoConhecimentoEmbarque
    {
        public Hawb()
            : base(3, "HAWB", TipoConhecimentoEmbarqueEnum.Hawb)
        {
        }
    }
}
