/*
 * Maps an ICMSSN102 group to IcmsDto, putting its CSOSN into SituacaoTributaria alongside origin;
 * Percentual and Valor stay zero.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class IcmsSN102Projection
    {
        public static IcmsDto ProjectedAsDto(this ICMSSN102 icms)
        {
            return new IcmsDto
            {
                Origem = icms.Orig,
                SituacaoTributaria = icms.CSOSN
            };
        }
    }
}
