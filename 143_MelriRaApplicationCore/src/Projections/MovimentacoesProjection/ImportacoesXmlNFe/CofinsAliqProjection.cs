/*
 * Builds a typed PIS/COFINS record from an NF-e COFINS percentage group, translating the XML CST
 * through an entry mapping. A mapping with zero percentage keeps the XML's rate and value.
 * Otherwise the mapped rate is applied to the XML base.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesPisCofinsEntrada;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class CofinsAliqProjection
    {
        public static IPISCOFINS Morfar(this COFINSAliq cofinsAliq, RelacaoPisCofinsEntrada relacaoPisCofinsEntrada)
        {
            // The first mapping whose CodigoEntrada equals the XML CST is used. If none matches,
            // the next line throws NullReferenceException.
            var relacaoPisCofins = relacaoPisCofinsEntrada.RelacoesPisCofins.FirstOrDefault(x =>
                x.CodigoEntrada.Equals(cofinsAliq.CST));

            // Example: a mapped rate of 7.6 and a vBC of 1000 give 7.6 / 100 * 1000 = 76. A mapped
            // rate of 0 keeps vCOFINS from the XML.
            var valorPisCofins = relacaoPisCofins.PercentualCofins.Equals(decimal.Zero) ? cofinsAliq.vCOFINS : (relacaoPisCofins.PercentualCofins / 100) * cofinsAliq.vBC;

            // The base-calculation percentage is fixed at 100, so the base is the XML vBC
            // unreduced.
            return FluentFactory<PISCOFINSDigitadoFactory>.Init()
                .SetarCodigoCSTPISCOFINS(relacaoPisCofins.CodigoNotaFiscal)
                .SetarPercentualBaseCalculo(100)
                .SetarValorBaseCalculoPisCofins(cofinsAliq.vBC)
                .SetarPercentual(relacaoPisCofins.PercentualCofins.Equals(decimal.Zero) ? cofinsAliq.pCOFINS : relacaoPisCofins.PercentualCofins)
                .SetarValorPisCofins(valorPisCofins)
                .Criar();
        }
    }
}
