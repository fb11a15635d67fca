/*
 * Maps an ICMS40 group to IcmsDto with only origin and CST, leaving Percentual and Valor at their
 * default of zero.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class Icms40Projection
    {
        public static IcmsDto ProjectedAsDto(this ICMS40 icms)
        {
            return new IcmsDto
            {
                Origem = icms.Orig,
                SituacaoTributaria = icms.CST
            };
        }
    }
}
