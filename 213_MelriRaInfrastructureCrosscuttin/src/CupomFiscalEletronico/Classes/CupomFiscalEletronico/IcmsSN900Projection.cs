/*
 * Maps an ICMSSN900 group to IcmsDto with rate, amount and origin, putting CSOSN into
 * SituacaoTributaria so one field holds the code whichever variant was present.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class IcmsSN900Projection
    {
        public static IcmsDto ProjectedAsDto(this ICMSSN900 icms)
        {
            return new IcmsDto
            {
                Percentual = icms.pICMS,
                Valor = icms.vICMS,
                Origem = icms.Orig,
                SituacaoTributaria = icms.CSOSN
            };
        }
    }
}
