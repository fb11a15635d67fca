/*
 * Maps the ICMS61 group, monophasic ICMS retained at an earlier stage, into an
 * IPercentualDigitado. Beyond origin and CST, only the previously retained quantity qBCMonoRet, ad
 * rem rate adRemICMSRet and value vICMSMonoRet are copied, each into its matching
 * RetidoAnteriormente setter.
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
    public static class Icms61Projection
    {
        /// <summary>
        /// Reads operacaoFiscal.Id, so operacaoFiscal must not be null. With a null
        /// situacaoTributaria, the second CST call reuses icms.CST.
        /// </summary>
        public static IPercentualDigitado Morfar(this ICMS61 icms,
            OperacaoFiscal operacaoFiscal,ISituacaoTributaria situacaoTributaria)
        {
            // Both base percentages are fixed at 100 and the fiscal benefit code flag is set to
            // true, as in the other ICMS projections.
            return FluentFactory<PercentualDigitadoFactory>.Init()
                .SetarCodigoOrigemMercadoria(icms.orig)
                .SetarCodigoSituacaoTributaria(icms.CST)
                .SetarPercentualAdRemRetidoAnteriormente(icms.adRemICMSRet)
                .SetarValorAdRemRetidoAnteriormente(icms.vICMSMonoRet)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .SetarCodigoSituacaoTributaria(situacaoTributaria.IsNotNull() ? situacaoTributaria.Codigo : icms.CST)
                .SetarQuantidadeTributadaRetidaAnteriormente(icms.qBCMonoRet)
                .SetarPercentualBaseCalculo(100)
                .SetarPercentualBaseCalculoSt(100)
                .SetarEnviarCodigoBeneficioFiscal(true)
                .Criar();
        }
    }
}
