/*
 * Maps the ICMS00 tax group of an imported NF-e item into a domain IPercentualDigitado through
 * PercentualDigitadoFactory. It copies origin, CST, base-calculation mode, base, rate, ICMS value
 * and the FCP rate and value, and links the result to the given fiscal operation.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class Icms00Projection
    {
        /// <summary>
        /// operacaoFiscal must be non-null because its Id is read; situacaoTributaria may be null.
        /// </summary>
        public static IPercentualDigitado Morfar(this ICMS00 icms,
            OperacaoFiscal operacaoFiscal,ISituacaoTributaria situacaoTributaria)
        {
            // The second CST call takes situacaoTributaria.Codigo when one is supplied and
            // icms.CST otherwise. Both base percentages are fixed at 100, as no reduction is read
            // from this group.
            return FluentFactory<PercentualDigitadoFactory>.Init()
                .SetarCodigoOrigemMercadoria(icms.orig)
                .SetarCodigoSituacaoTributaria(icms.CST)
                .SetarModalidadeBaseCalculo(icms.modBC)
                .SetarValorBaseCalculo(icms.vBC)
                .SetarPercentualIcms(icms.pICMS)
                .SetarValorIcms(icms.vICMS)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .SetarCodigoSituacaoTributaria(situacaoTributaria.IsNotNull() ? situacaoTributaria.Codigo : icms.CST)
                .SetarPercentualFundoCombatePobrezaInterno(icms.pFCP)
                .SetarValorFundoCombatePobrezaInterno(icms.vFCP)
                .SetarPercentualBaseCalculo(100)
                .SetarPercentualBaseCalculoSt(100)
                .SetarEnviarCodigoBeneficioFiscal(true)
                .Criar();
        }
    }
}
