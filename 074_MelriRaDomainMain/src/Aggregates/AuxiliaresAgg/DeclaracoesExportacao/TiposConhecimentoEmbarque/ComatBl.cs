/*
 * Defines one TipoConhecimentoEmbarque value with code 16. Its label "COMAT BL" has a space, but
 * the enum member COMATBL does not.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class ComatBl : TipoConhecimentoEmbarque
    {
        public ComatBl() : base(16, "COMAT BL", TipoConhecimentoEmbarqueEnum.COMATBL)
        {
        }
    }
}
