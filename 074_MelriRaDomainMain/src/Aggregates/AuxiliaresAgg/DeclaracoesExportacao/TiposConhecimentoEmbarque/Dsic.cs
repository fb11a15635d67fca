/*
 * Defines one TipoConhecimentoEmbarque value: its parameterless constructor gives the base the
 * code 14, the label "DSIC" and the DSIC enum member.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Dsic : TipoConhecimentoEmbarque
    {
        public Dsic() : base(14, "DSIC", TipoConhecimentoEmbarqueEnum.DSIC)
        {
        }
    }
}
