/*
 * Maps the ICMSST group into an IPercentualDigitado. Retained amounts go to the retained fields:
 * vBCSTRet to the retained ST base and vICMSSTRet to the retained ST ICMS. The destination amounts
 * vBCSTDest and vICMSSTDest are stored in the ST base value and the ICMS value fields.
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
    public static class IcmsSTProjection
    {
        /// <summary>
        /// operacaoFiscal must be non-null because its Id is converted to a string;
        /// situacaoTributaria is optional.
        /// </summary>
        public static IPercentualDigitado Morfar(this ICMSST icms,
            OperacaoFiscal operacaoFiscal,ISituacaoTributaria situacaoTributaria)
        {
            // The second CST call prefers situacaoTributaria.Codigo over icms.CST. Both base
            // percentages are fixed at 100.
            return FluentFactory<PercentualDigitadoFactory>.Init()
                .SetarCodigoOrigemMercadoria(icms.orig)
                .SetarCodigoSituacaoTributaria(icms.CST)
                .SetarBaseCalculoStRetido(icms.vBCSTRet)
                .SetarValorIcmsStRetido(icms.vICMSSTRet)
                .SetarValorBaseCalculoSt(icms.vBCSTDest)
                .SetarValorIcms(icms.vICMSSTDest)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .SetarCodigoSituacaoTributaria(situacaoTributaria.IsNotNull() ? situacaoTributaria.Codigo : icms.CST)
                .SetarPercentualBaseCalculo(100)
                .SetarPercentualBaseCalculoSt(100)
                .SetarEnviarCodigoBeneficioFiscal(true)
                .Criar();
        }
    }
}
