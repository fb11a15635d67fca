/*
 * Defines the DSIC entry of TipoConhecimentoEmbarque, passing code 14, label "DSIC" and enum
 * member Dsic to the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Dsic : TipoConhecimentoEmbarque
    {
        public Dsic()
            : base(14, "DSIC", TipoConhecimentoEmbarqueEnum.Dsic)
        {
        }
    }
}
