/*
 * Chooses the PIS variant to project by testing the groups in a fixed order. The first non-null
 * group wins, so if several are set, the later ones are ignored.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Q01;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class PisProjection
    {
        public static PisCofinsDto ProjectedAsDto(this PIS pis)
        {
            if (pis.PISAliq.IsNotNull())
                return pis.PISAliq.ProjectedAsDto();
            if (pis.PISNT.IsNotNull())
                return pis.PISNT.ProjectedAsDto();
            if (pis.PISOutr.IsNotNull())
                return pis.PISOutr.ProjectedAsDto();
            if (pis.PISQtde.IsNotNull())
                return pis.PISQtde.ProjectedAsDto();
            
            // This fallback has no check; if PISSN is also null, its projection throws on reading
            // CST.
            return pis.PISSN.ProjectedAsDto();
        }
    }
}
