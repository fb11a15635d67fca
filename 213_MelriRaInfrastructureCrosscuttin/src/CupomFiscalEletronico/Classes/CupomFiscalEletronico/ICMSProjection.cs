/*
 * Picks which ICMS variant to project by checking the groups in a fixed order and returning the
 * first non-null one, so later groups are ignored.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class IcmsProjection
    {
        public static IcmsDto ProjectedAsDto(this ICMS icms)
        {
            if (icms.Icms00.IsNotNull())
                return icms.Icms00.ProjectedAsDto();
            if (icms.Icms40.IsNotNull())
                return icms.Icms40.ProjectedAsDto();
            if (icms.IcmsSN102.IsNotNull())
                return icms.IcmsSN102.ProjectedAsDto();

            // Reached when none of the first three is set; if IcmsSN900 is also null, its
            // projection throws on the first property read.
            return icms.IcmsSN900.ProjectedAsDto();
        }
    }
}
