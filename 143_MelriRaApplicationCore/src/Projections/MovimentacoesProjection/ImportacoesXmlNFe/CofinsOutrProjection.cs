/*
 * Builds a PIS/COFINS record from an NF-e "other" COFINS group, translating the CST through the
 * entry mapping. It follows the same rule as the percentage group: a mapping with zero percentage
 * keeps the XML rate and value, otherwise the mapped rate is applied to the XML vBC.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesPisCofinsEntrada;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class CofinsOutrProjection
    {
        public static IPISCOFINS Morfar(this COFINSOutr cofinsOutr, RelacaoPisCofinsEntrada relacaoPisCofinsEntrada)
        {
            // If no mapping has CodigoEntrada equal to the XML CST, the result is null and reading
            // PercentualCofins throws.
            var relacaoPisCofins = relacaoPisCofinsEntrada.RelacoesPisCofins.FirstOrDefault(x =>
                x.CodigoEntrada.Equals(cofinsOutr.CST));

            // Example: a mapped rate of 3 on a vBC of 500 gives 15. A mapped rate of 0 keeps
            // vCOFINS as sent in the XML.
            var valorPisCofins = relacaoPisCofins.PercentualCofins.Equals(decimal.Zero) ? cofinsOutr.vCOFINS : relacaoPisCofins.PercentualCofins / 100 * cofinsOutr.vBC;

            // The base-calculation percentage is always 100, so vBC is taken without reduction.
            return FluentFactory<PISCOFINSDigitadoFactory>.Init()
                .SetarCodigoCSTPISCOFINS(relacaoPisCofins.CodigoNotaFiscal)
                .SetarPercentualBaseCalculo(100)
                .SetarValorBaseCalculoPisCofins(cofinsOutr.vBC)
                .SetarPercentual(relacaoPisCofins.PercentualCofins.Equals(decimal.Zero) ? cofinsOutr.pCOFINS : relacaoPisCofins.PercentualCofins)
                .SetarValorPisCofins(valorPisCofins)
                .Criar();
        }
    }
}
