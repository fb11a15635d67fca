/*
 * Maps the ICMS02 group, which carries monophasic ad rem fields, into an IPercentualDigitado. It
 * copies the taxed quantity qBCMono, the ad rem rate adRemICMS and the value vICMSMono along with
 * origin and CST, and ties the record to the supplied fiscal operation's Id.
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
    public static class Icms02Projection
    {
        /// <summary>
        /// operacaoFiscal must be non-null because its Id is converted to a string. A null
        /// situacaoTributaria makes the second CST setter reuse the XML CST, and both base
        /// percentages are fixed at 100.
        /// </summary>
        public static IPercentualDigitado Morfar(this ICMS02 icms, 
            OperacaoFiscal operacaoFiscal,ISituacaoTributaria situacaoTributaria)
        {
            return FluentFactory<PercentualDigitadoFactory>.Init()
                .SetarCodigoOrigemMercadoria(icms.orig)
                .SetarCodigoSituacaoTributaria(icms.CST)
                .SetarQuantidadeTributada(icms.qBCMono)
                .SetarPercentualAdRem(icms.adRemICMS)
                .SetarValorAdRem(icms.vICMSMono)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .SetarCodigoSituacaoTributaria(situacaoTributaria.IsNotNull() ? situacaoTributaria.Codigo : icms.CST)
                .SetarPercentualBaseCalculo(100)
                .SetarPercentualBaseCalculoSt(100)
                .SetarEnviarCodigoBeneficioFiscal(true)
                .Criar();
        }
    }
}
