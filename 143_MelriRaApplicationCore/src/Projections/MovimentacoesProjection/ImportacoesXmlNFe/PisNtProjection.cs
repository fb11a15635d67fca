/*
 * Projects a non-taxed NF-e PIS group into a typed-in PIS/COFINS entry. The CST mapped by the
 * entry relation decides whether PIS is computed from the product value or only the code and
 * percentage are recorded.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesPisCofinsEntrada;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class PisNtProjection
    {
        public static IPISCOFINS Morfar(this PISNT pisNt, RelacaoPisCofinsEntrada relacaoPisCofinsEntrada, decimal vProd)
        {
            // The relation must contain this CST, because the match is dereferenced without a null
            // check.
            var relacaoPisCofins = relacaoPisCofinsEntrada.RelacoesPisCofins.FirstOrDefault(x => x.CodigoEntrada.Equals(pisNt.CST));

            var csTPisCofins = CSTPISCOFINSValueObjectService.ObterCSTPISCOFINSPorCodigo(relacaoPisCofins.CodigoNotaFiscal);

            // Both conditions must hold: the target CST is taxed and the configured percentage is
            // above zero. For example, 1.65% on a vProd of 200 gives 3.3, with vProd taken as the
            // full base at 100%.
            if (csTPisCofins.IsCSTPISCOFINSTributado && relacaoPisCofins.PercentualPis > 0m)
            {
                var pisCofins = FluentFactory<PISCOFINSDigitadoFactory>
                .Init()
                .SetarCodigoCSTPISCOFINS(relacaoPisCofins.CodigoNotaFiscal)
                .SetarPercentual(relacaoPisCofins.PercentualPis)
                .SetarPercentualBaseCalculo(100m)
                .SetarValorBaseCalculoPisCofins(vProd)
                .SetarPercentual(relacaoPisCofins.PercentualPis)
                .SetarValorPisCofins(relacaoPisCofins.PercentualPis / 100 * vProd)
                .Criar();

                return pisCofins;
            }

            // Any other case, such as a taxed CST configured at 0%, yields an entry without base
            // or value.
            var pisCofinsLegacy = FluentFactory<PISCOFINSDigitadoFactory>
                .Init()
                .SetarCodigoCSTPISCOFINS(relacaoPisCofins.CodigoNotaFiscal)
                .SetarPercentual(relacaoPisCofins.PercentualPis)
                .Criar();

            return pisCofinsLegacy;
        }
    }
}
