/*
 * Maps an ICMS00 group to the shared IcmsDto, copying rate, amount, origin and CST. It reads
 * properties directly, so a null argument throws.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class Icms00Projection
    {
        public static IcmsDto ProjectedAsDto(this ICMS00 icms)
        {
            return new IcmsDto
            {
                Percentual = icms.pICMS,
                Valor = icms.vICMS,
                Origem = icms.Orig,
                SituacaoTributaria = icms.CST
            };
        }
    }
}
