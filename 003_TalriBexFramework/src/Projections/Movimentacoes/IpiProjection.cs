/*
 * Maps a framework IPI tax line, either entry or exit, to a domain IPI value. Morfar chooses the
 * path by the calculadoPeloSistema flag. System-calculated results carry only CST, base
 * percentage, rate, unit value and framing code, while typed results also copy the base amount and
 * the tax amount from the source. Each path tests the item as an entry first, then as an exit, and
 * passes the same fields to the matching factory.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Federais;
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Federais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class IpiProjection
    {
        /// <summary>
        /// Example: with calculadoPeloSistema false, an IpiItemSaida whose ValorBaseCalculo is 100
        /// and whose Valor is 10 yields an IIPIDigitado that holds both amounts. With true, those
        /// two amounts are not passed on.
        /// </summary>
        public static IIPI Morfar(this IIpiItem ipiItem, bool calculadoPeloSistema)
        {
            if (!calculadoPeloSistema)
            {
                return MorfarDigitado(ipiItem);
            }

            return MorfarCalculadoPeloSistema(ipiItem);
        }

        private static IIPI MorfarCalculadoPeloSistema(IIpiItem ipiItem)
        {
            var ipiItemEntrada = ipiItem as IpiItemEntrada;
            var ipiItemSaida = ipiItem as IpiItemSaida;

            if (ipiItemEntrada != null)
            {
                return SetarCalculadoPeloSistema(ipiItemEntrada.CodigoCst, ipiItemEntrada.PercentualBaseCalculo, ipiItemEntrada.Percentual, ipiItemEntrada.ValorUnidade, ipiItemEntrada.CodigoEnquadramento);
            }
            else if (ipiItemSaida != null)
            {
                return SetarCalculadoPeloSistema(ipiItemSaida.CodigoCst, ipiItemSaida.PercentualBaseCalculo, ipiItemSaida.Percentual, ipiItemSaida.ValorUnidade, ipiItemSaida.CodigoEnquadramento);
            }
            // An IIpiItem that is neither an entry nor an exit gets null back, and Morfar returns
            // that null unchanged.
            return null;
        }

        /// <summary>
        /// This method is declared as IIPIDigitado. Morfar can return its result as IIPI only
        /// because that type converts implicitly to IIPI.
        /// </summary>
        private static IIPIDigitado MorfarDigitado(IIpiItem ipiItem)
        {
            var ipiItemEntrada = ipiItem as IpiItemEntrada;
            var ipiItemSaida = ipiItem as IpiItemSaida;

            if (ipiItemEntrada != null)
            {
                return SetarDigitado(ipiItemEntrada.CodigoCst,ipiItemEntrada.PercentualBaseCalculo, ipiItemEntrada.Percentual, ipiItemEntrada.ValorUnidade, ipiItemEntrada.CodigoEnquadramento, ipiItemEntrada.ValorBaseCalculo, ipiItemEntrada.Valor);
            }
            else if (ipiItemSaida != null)
            {
                return SetarDigitado(ipiItemSaida.CodigoCst, ipiItemSaida.PercentualBaseCalculo, ipiItemSaida.Percentual, ipiItemSaida.ValorUnidade, ipiItemSaida.CodigoEnquadramento, ipiItemSaida.ValorBaseCalculo, ipiItemSaida.Valor);
            }
            return null;
        }

        private static IIPI SetarCalculadoPeloSistema(int codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade, int codigoEnquadramento)
            => FluentFactory<IPIFactory>.Init()
                .SetarCodigoCSTIPI(codigoCst)
                .SetarPercentualBaseCalculoIPI(percentualBaseCalculo)
                .SetarPercentualIPI(percentual)
                .SetarValorUnidadeIPI(valorUnidade)
                .SetarCodigoEnquadramentoIPI(codigoEnquadramento)
                .Criar();

        /// <summary>
        /// The arguments follow the same order as in SetarCalculadoPeloSistema, with the two typed
        /// amounts appended at the end.
        /// </summary>
        private static IIPIDigitado SetarDigitado(int codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade, int codigoEnquadramento, decimal valorBaseCalculo, decimal valor)
            => FluentFactory<IPIDigitadoFactory>.Init()
                .SetarCodigoCSTIPI(codigoCst)
                .SetarPercentualBaseCalculoIPI(percentualBaseCalculo)
                .SetarPercentualIPI(percentual)
                .SetarValorUnidadeIPI(valorUnidade)
                .SetarCodigoEnquadramentoIPI(codigoEnquadramento)
                .SetarValorBaseCalculo(valorBaseCalculo)
                .SetarValor(valor)
                .Criar();
    }
}
