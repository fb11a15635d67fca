/*
 * Turns an IssItem into an ISS tax object, choosing one of two factories by a flag. Both copy the
 * CST code, base percentage, fiscal operation reference, ISS and IRRF percentages and the IRRF
 * exemption value. The digitado variant also carries the base value, IRRF value and ISS value
 * taken from the item.
 */
using TalriBex.Framework.Models.Cadastros.TributacoesMunicipais.Objects;
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Municipais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class IssProjection
    {
        public static IISS Morfar(this IssItem issItem, bool calculadoPeloSistema)
        {
            // A false flag yields a plain IISS holding only codes and percentages. A true flag
            // yields an IISSDigitado, returned here as IISS, with the monetary amounts filled in
            // from the item.
            if (!calculadoPeloSistema)
            {
                return MorfarCalculadoPeloSistema(issItem);
            }

            var iss = MorfarDigitado(issItem);
            return iss;
        }

        private static IISS MorfarCalculadoPeloSistema(TributacaoIss issItem)
        {
            return FluentFactory<ISSFactory>.Init()
                .SetarCodigoCstISS(issItem.CodigoCstIss)
                .SetarPercentualBaseCalculo(issItem.PercentualBaseCalculo)
                .SetarOperacaoFiscalReferencia(issItem.OperacaoFiscalReferencia)
                .SetarPercentual(issItem.Percentual)
                .SetarPercentualIrrf(issItem.PercentualIrrf)
                .SetarValorDispensaIrrf(issItem.ValorDispensaIrrf)
                .Criar();
        }

        private static IISSDigitado MorfarDigitado(IssItem issItem)
        {
            return FluentFactory<ISSDigitadoFactory>.Init()
                .SetarCodigoCstISS(issItem.CodigoCstIss)
                .SetarPercentualBaseCalculo(issItem.PercentualBaseCalculo)
                .SetarOperacaoFiscalReferencia(issItem.OperacaoFiscalReferencia)
                .SetarPercentual(issItem.Percentual)
                .SetarPercentualIrrf(issItem.PercentualIrrf)
                .SetarValorDispensaIrrf(issItem.ValorDispensaIrrf)
                .SetarValorBaseCalculo(issItem.ValorBaseCalculo)
                .SetarValorIrrf(issItem.ValorIrrf)
                .SetarValorIss(issItem.Valor)
                .Criar();
        }
    }
}
