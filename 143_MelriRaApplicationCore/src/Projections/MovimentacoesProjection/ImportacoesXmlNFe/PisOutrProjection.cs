/*
 * Projects the "other" NF-e PIS group the same way as the rate-based group: the relation maps the
 * CST, and a nonzero configured percentage replaces the XML rate and recomputes the value on vBC.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesPisCofinsEntrada;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class PisOutrProjection
    {
        public static IPISCOFINS Morfar(this PISOutr pisOutr, RelacaoPisCofinsEntrada relacaoPisCofinsEntrada)
        {
            // A relation entry for this CST is required, because the result is used without a null
            // check.
            var relacaoPisCofins = relacaoPisCofinsEntrada.RelacoesPisCofins.FirstOrDefault(x => x.CodigoEntrada.Equals(pisOutr.CST));

            // For example, a configured 0.65 with vBC 500 gives 3.25; a configured 0 keeps vPIS
            // and, below, pPIS from the XML.
            var valorTributadoCalculado = relacaoPisCofins.PercentualPis.Equals(0m) ? pisOutr.vPIS : relacaoPisCofins.PercentualPis / 100 * pisOutr.vBC;

            var pisCofins = FluentFactory<PISCOFINSDigitadoFactory>
                .Init()
                .SetarCodigoCSTPISCOFINS(relacaoPisCofins.CodigoNotaFiscal)
                .SetarPercentualBaseCalculo(100m)
                .SetarValorBaseCalculoPisCofins(pisOutr.vBC)
                .SetarPercentual(relacaoPisCofins.PercentualPis.Equals(0m) ? pisOutr.pPIS : relacaoPisCofins.PercentualPis)
                .SetarValorPisCofins(valorTributadoCalculado)
                .Criar();

            return pisCofins;
        }
    }
}
