/*
 * Projects a quantity-based NF-e PIS group into a typed-in PIS/COFINS entry. It keeps the XML
 * quantity, per-unit amount and PIS value, and takes only the output CST from the entry relation.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesPisCofinsEntrada;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class PisQtdeProjection
    {
        public static IPISCOFINS Morfar(this PISQtde pisQtde, RelacaoPisCofinsEntrada relacaoPisCofinsEntrada)
        {
            // The relation must hold this CST; no configured percentage is applied in this group.
            var relacaoPisCofins = relacaoPisCofinsEntrada.RelacoesPisCofins.FirstOrDefault(x => x.CodigoEntrada.Equals(pisQtde.CST));

            // The quantity qBCProd goes into the base-value field and vAliqProd becomes the unit
            // value, while vPIS is passed through unchanged.
            var pisCofins = FluentFactory<PISCOFINSDigitadoFactory>
                .Init()
                .SetarCodigoCSTPISCOFINS(relacaoPisCofins.CodigoNotaFiscal)
                .SetarPercentualBaseCalculo(100m)
                .SetarValorBaseCalculoPisCofins(pisQtde.qBCProd)
                .SetarValorUnidade(pisQtde.vAliqProd)
                .SetarValorPisCofins(pisQtde.vPIS)
                .Criar();

            return pisCofins;
        }
    }
}
