/*
 * Maps the ICMS53 group, monophasic ICMS with deferral, into an IPercentualDigitado. It copies the
 * taxed quantity qBCMono, the ad rem rate, the operation's monophasic ICMS value, the deferral
 * percentage pDif and the deferred value, and ties the record to the supplied fiscal operation.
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
    public static class Icms53Projection
    {
        /// <summary>
        /// operacaoFiscal is required because its Id is read; situacaoTributaria is optional.
        /// </summary>
        public static IPercentualDigitado Morfar(this ICMS53 icms,
            OperacaoFiscal operacaoFiscal,ISituacaoTributaria situacaoTributaria)
        {
            // The second CST call takes situacaoTributaria.Codigo when present and icms.CST
            // otherwise. Both base percentages are fixed at 100 and the fiscal benefit code flag
            // is set to true.
            return FluentFactory<PercentualDigitadoFactory>.Init()
                .SetarCodigoOrigemMercadoria(icms.orig)
                .SetarCodigoSituacaoTributaria(icms.CST)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .SetarCodigoSituacaoTributaria(situacaoTributaria.IsNotNull() ? situacaoTributaria.Codigo : icms.CST)
                .SetarQuantidadeTributada(icms.qBCMono)
                .SetarPercentualAdRem(icms.adRemICMS)
                .SetarValorIcmsOperacao(icms.vICMSMonoOp)
                .SetarPercentualDiferimento(icms.pDif)
                .SetarValorDiferido(icms.vICMSMonoDif)
                .SetarValorAdRem(icms.adRemICMS)
                .SetarPercentualBaseCalculo(100)
                .SetarPercentualBaseCalculoSt(100)
                .SetarEnviarCodigoBeneficioFiscal(true)
                .Criar();
        }
    }
}
