/*
 * Projects an NF-e PIS group taxed by rate into a typed-in PIS/COFINS entry. The supplier's CST is
 * translated through the entry relation, and a configured PIS percentage overrides the rate and
 * value read from the XML.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesPisCofinsEntrada;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class PisAliqProjection
    {
        public static IPISCOFINS Morfar(this PISAliq pisAliq, RelacaoPisCofinsEntrada relacaoPisCofinsEntrada)
        {
            // The relation must hold an entry for this CST, since the match is dereferenced
            // without a null check.
            var relacaoPisCofins = relacaoPisCofinsEntrada.RelacoesPisCofins.FirstOrDefault(x => x.CodigoEntrada.Equals(pisAliq.CST));

            // With a configured 1.65 and vBC 1000, the value becomes 1.65 / 100 * 1000 = 16.5; a
            // configured 0 keeps the XML vPIS and, below, pPIS.
            var valorTributadoCalculado = relacaoPisCofins.PercentualPis.Equals(0m) ? pisAliq.vPIS : relacaoPisCofins.PercentualPis / 100 * pisAliq.vBC;

            var pisCofins = FluentFactory<PISCOFINSDigitadoFactory>
                .Init()
                .SetarCodigoCSTPISCOFINS(relacaoPisCofins.CodigoNotaFiscal)
                .SetarPercentualBaseCalculo(100m)
                .SetarValorBaseCalculoPisCofins(pisAliq.vBC)
                .SetarPercentual(relacaoPisCofins.PercentualPis.Equals(0m) ? pisAliq.pPIS : relacaoPisCofins.PercentualPis)
                .SetarValorPisCofins(valorTributadoCalculado)
                .Criar();

            return pisCofins;
        }
    }
}
