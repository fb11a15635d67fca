/*
 * Defines one TipoConhecimentoEmbarque value: its parameterless constructor gives the base the
 * code 13, the label "CRT" and the CRT enum member.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class Crt : TipoConhecimentoEmbarque
    {
        public Crt() : base(13, "CRT", TipoConhecimentoEmbarqueEnum.CRT)
        {
        }
    }
}
