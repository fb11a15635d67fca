/*
 * Maps the ICMS20 group, ICMS with a reduced base, into an IPercentualDigitado. Besides origin,
 * CST, mode, base, rate and value, it carries the desoneration data. The reason code is resolved
 * through MotivosDesoneracaoICMS.ObterPorCodigo, and the exempted value and the deduction
 * indicator are copied.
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
    public static class Icms20Projection
    {
        /// <summary>
        /// operacaoFiscal is dereferenced for its Id, so it must not be null; a null
        /// situacaoTributaria keeps the XML CST.
        /// </summary>
        public static IPercentualDigitado Morfar(this ICMS20 icms,
            OperacaoFiscal operacaoFiscal,ISituacaoTributaria situacaoTributaria)
        {
            // The base percentage is derived as 100 minus pRedBC, so a pRedBC of 30 stores 70. The
            // ST base percentage stays at 100.
            return FluentFactory<PercentualDigitadoFactory>.Init()
                .SetarCodigoOrigemMercadoria(icms.orig)
                .SetarCodigoSituacaoTributaria(icms.CST)
                .SetarModalidadeBaseCalculo(icms.modBC)
                .SetarPercentualReducaoBaseCalculo(icms.pRedBC)
                .SetarValorBaseCalculo(icms.vBC)
                .SetarPercentualIcms(icms.pICMS)
                .SetarValorIcms(icms.vICMS)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .SetarMotivoDesoneracaoIcms(MotivosDesoneracaoICMS.ObterPorCodigo(icms.motDesICMS))
                .SetarValorIcmsDesonerado(icms.vICMSDeson)
                .SetarIndicadorDesoneracao(icms.indDeduzDeson)
                .SetarCodigoSituacaoTributaria(situacaoTributaria.IsNotNull() ? situacaoTributaria.Codigo : icms.CST)
                .SetarPercentualBaseCalculo(100-icms.pRedBC)
                .SetarPercentualBaseCalculoSt(100)
                .SetarEnviarCodigoBeneficioFiscal(true)
                .Criar();
        }
    }
}
