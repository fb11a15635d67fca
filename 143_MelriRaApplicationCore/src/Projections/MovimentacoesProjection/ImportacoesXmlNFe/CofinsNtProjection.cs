/*
 * Converts an NF-e COFINS non-taxed group into a PIS/COFINS record, using the product value as the
 * base. A base is used only when the mapped output CST counts as taxed and the mapped percentage
 * is positive.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesPisCofinsEntrada;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class CofinsNtProjection
    {
        public static IPISCOFINS Morfar(this COFINSNT cofinsNt, RelacaoPisCofinsEntrada relacaoPisCofinsEntrada, decimal vProd)
        {
            // A CST with no matching mapping leaves this null, and the next line then throws
            // NullReferenceException.
            var relacaoPisCofins = relacaoPisCofinsEntrada.RelacoesPisCofins.FirstOrDefault(x =>
                x.CodigoEntrada.Equals(cofinsNt.CST));

            // Both conditions are needed for a computed value. A taxed CST with a 0% mapping falls
            // through to the code-and-percentage-only record.
            if (CSTPISCOFINSValueObjectService.ObterCSTPISCOFINSPorCodigo(relacaoPisCofins.CodigoNotaFiscal).IsCSTPISCOFINSTributado && relacaoPisCofins.PercentualCofins > decimal.Zero)
            {
                // Example: a mapping of 7.6% on a vProd of 200 gives a base of 200 and a value of
                // 7.6 / 100 * 200 = 15.2.
                return FluentFactory<PISCOFINSDigitadoFactory>.Init()
                .SetarCodigoCSTPISCOFINS(relacaoPisCofins.CodigoNotaFiscal)
                .SetarPercentual(relacaoPisCofins.PercentualCofins)
                .SetarPercentualBaseCalculo(100)
                .SetarValorBaseCalculoPisCofins(vProd)
                .SetarPercentual(relacaoPisCofins.PercentualCofins)
                .SetarValorPisCofins(relacaoPisCofins.PercentualCofins / 100 * vProd)
                .Criar();
            }

            // No base or value is set here, so the record carries only the mapped CST and
            // percentage.
            return FluentFactory<PISCOFINSDigitadoFactory>.Init()
                .SetarCodigoCSTPISCOFINS(relacaoPisCofins.CodigoNotaFiscal)
                .SetarPercentual(relacaoPisCofins.PercentualCofins)
                .Criar();
        }
    }
}
