/*
 * Flattens a COFINS group into PisCofinsDto by projecting the first populated variant. The
 * variants are checked in the order Aliq, NT, Outr, Qtde, each through its matching projection.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.S01;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class CofinsProjection
    {
        public static PisCofinsDto ProjectedAsDto(this COFINS pis)
        {
            if (pis.COFINSAliq.IsNotNull())
                return pis.COFINSAliq.ProjectedAsDto();

            if (pis.COFINSNT.IsNotNull())
                return pis.COFINSNT.ProjectedAsDto();

            if (pis.COFINSOutr.IsNotNull())
                return pis.COFINSOutr.ProjectedAsDto();

            if (pis.COFINSQtde.IsNotNull())
                return pis.COFINSQtde.ProjectedAsDto();


            // When none of the four is set, COFINSSN is projected without a null check.
            return pis.COFINSSN.ProjectedAsDto();

        }
    }
}
