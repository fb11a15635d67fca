/*
 * Turns the IPI group of an imported NF-e XML into an IIPIDigitado through IPIDigitadoFactory, as
 * an extension method on the XML IPI type. The enquadramento code comes from the domain IPI passed
 * by the caller. The CST is translated by RetornarCstIpi, and the rate, base and amount are read
 * from IPITrib.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using IPI = MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.O01.IPI;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    /// <summary>
    /// Projetar dados do imposto IPI do xml para objeto de dominio 
    /// </summary>
    public static class IpiEntradaProjection
    {
        public static IIPIDigitado Morfar(this IPI ipi, MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI.IPI ipiEntrada)
        {
            // If either the XML group or the domain IPI is null, no IPI entry is built and the
            // caller receives null.
            if (ipi.IsNull() || ipiEntrada.IsNull())
            {
                return null;
            }

            var ipiEntradaNaCompra = FluentFactory<IPIDigitadoFactory>.Init()
                .SetarCodigoCSTIPI(RetornarCstIpi(ipi))
                .SetarCodigoEnquadramentoIPI(ipiEntrada.CodigoEnquadramentoIPI.Codigo)
                .SetarPercentualIPI(ipi.IPITrib?.pIPI ?? decimal.Zero)
                .SetarPercentualBaseCalculoIPI(100)
                .SetarValorBaseCalculo(ipi.IPITrib?.vBC ?? decimal.Zero)
                .SetarValor(ipi.IPITrib?.vIPI ?? decimal.Zero)
                .Criar();

            return ipiEntradaNaCompra;
        }

        /// <summary>
        /// Rertonar o tipo de CST do IPI conforme o arquivo FiscalCSTIPI, migration MelriRa.Infrastructure
        /// </summary>
        private static int RetornarCstIpi(IPI ipi)
        {
            // The CST is taken from IPITrib when present, otherwise from IPINT.
            var codigoCstIpi = ipi.IPITrib?.CST ?? ipi.IPINT.CST;

            switch (codigoCstIpi)
            {
                // Codes 50 to 55 map to 0 to 5, so 53 yields 3.
                case 50:
                    return 0;
                case 51:
                    return 1;
                case 52:
                    return 2;
                case 53:
                    return 3;
                case 54:
                    return 4;
                case 55:
                    return 5;
                case 99:
                    // 99 maps to 49.
                    return 49;
                default:
                    // Any other code is returned unchanged, re-read from IPITrib or IPINT in the
                    // same order as above.
                    return ipi.IPITrib?.CST ?? ipi.IPINT.CST;
            }
        }
    }
}
