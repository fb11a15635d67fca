/*
 * Defines the COMAT BL entry of TipoConhecimentoEmbarque, with code 16, label "COMAT BL" and enum
 * member ComatBl fixed in the base.
 */
using TipoConhecimentoEmbarqueEnum = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class ComatBl : TipoConhecimentoEmbarque
    {
        public ComatBl()
            : base(16, "COMAT BL", TipoConhecimentoEmbarqueEnum.ComatBl)
        {
        }
    }
}
