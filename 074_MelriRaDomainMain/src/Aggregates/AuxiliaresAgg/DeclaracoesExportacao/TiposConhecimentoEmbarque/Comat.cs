/*
 * Defines one TipoConhecimentoEmbarque value: its parameterless constructor gives the base the
 * code 4, the label "COMAT" and the COMAT enum member.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Comat : TipoConhecimentoEmbarque
    {
        public Comat() : base(4, "COMAT", TipoConhecimentoEmbarqueEnum.COMAT)
        {
        }
    }
}
