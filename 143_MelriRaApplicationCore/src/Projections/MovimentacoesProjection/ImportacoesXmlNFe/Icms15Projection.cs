/*
 * Maps the ICMS15 group into an IPercentualDigitado, covering both the monophasic ad rem amounts
 * of the operation and the retained ones. Each rate and value has a matching quantity: qBCMono
 * goes with adRemICMS and vICMSMono, and qBCMonoReten goes with adRemICMSReten and vICMSMonoReten.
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
    public static class Icms15Projection
    {
        public static IPercentualDigitado Morfar(this ICMS15 icms,
            OperacaoFiscal operacaoFiscal,ISituacaoTributaria situacaoTributaria)
        {
            // The second CST call prefers situacaoTributaria.Codigo and falls back to icms.CST.
            // operacaoFiscal must be non-null because its Id is read, and both base percentages
            // are fixed at 100.
            return FluentFactory<PercentualDigitadoFactory>.Init()
                .SetarCodigoOrigemMercadoria(icms.orig)
                .SetarCodigoSituacaoTributaria(icms.CST)
                .SetarPercentualAdRem(icms.adRemICMS)
                .SetarValorAdRem(icms.vICMSMono)
                .SetarPercentualAdRemRetido(icms.adRemICMSReten)
                .SetarValorAdRemRetido(icms.vICMSMonoReten)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .SetarCodigoSituacaoTributaria(situacaoTributaria.IsNotNull() ? situacaoTributaria.Codigo : icms.CST)
                .SetarQuantidadeTributada(icms.qBCMono)
                .SetarQuantidadeTributadaRetida(icms.qBCMonoReten)
                .SetarPercentualBaseCalculo(100)
                .SetarPercentualBaseCalculoSt(100)
                .SetarEnviarCodigoBeneficioFiscal(true)
                .Criar();
        }
    }
}
