/*
 * Builds a PIS/COFINS record from an NF-e quantity-based COFINS group.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesPisCofinsEntrada;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class CofinsQtdeProjection
    {
        public static IPISCOFINS Morfar(this COFINSQtde cofinsQtde, RelacaoPisCofinsEntrada relacaoPisCofinsEntrada)
        {
            // Only CodigoNotaFiscal is taken from the mapping, and a CST with no mapping makes the
            // next statement throw NullReferenceException.
            var relacaoPisCofins = relacaoPisCofinsEntrada.RelacoesPisCofins.FirstOrDefault(x =>
                x.CodigoEntrada.Equals(cofinsQtde.CST));

            // The base is the quantity qBCProd, vAliqProd is stored as the per-unit amount, and
            // vCOFINS is copied unchanged. No percentage is set, and the mapped COFINS percentage
            // is ignored.
            return FluentFactory<PISCOFINSDigitadoFactory>.Init()
                .SetarCodigoCSTPISCOFINS(relacaoPisCofins.CodigoNotaFiscal)
                .SetarPercentualBaseCalculo(100)
                .SetarValorBaseCalculoPisCofins(cofinsQtde.qBCProd)
                .SetarValorUnidade(cofinsQtde.vAliqProd)
                .SetarValorPisCofins(cofinsQtde.vCOFINS)
                .Criar();
        }
    }
}
