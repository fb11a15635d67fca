/*
 * Copies an NF-e ICMS partition group into a typed-percentage record through the fluent factory.
 * It fills origin, CST, base modes, bases, rates and values for both own ICMS and substitution
 * (ST). It also links the record to the given fiscal operation and derives the base percentages
 * from the XML reduction percentages.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class IcmsPartProjection
    {
        /// <summary>
        /// operacaoFiscal must be non-null, since its Id is read. situacaoTributaria may be null.
        /// </summary>
        public static IPercentualDigitado Morfar(this ICMSPart icms, OperacaoFiscal operacaoFiscal, ISituacaoTributaria situacaoTributaria)
        {
            // The situation code is passed twice. The later call sends the supplied situation's
            // Codigo when one is given, and the XML CST otherwise. The base percentages are the
            // complements of the reductions: a pRedBC of 20 gives 80, and a pRedBCST of 0 gives
            // 100. The fiscal-benefit flag is always true.
            return FluentFactory<PercentualDigitadoFactory>.Init()
                .SetarCodigoOrigemMercadoria(icms.orig)
                .SetarCodigoSituacaoTributaria(icms.CST)
                .SetarModalidadeBaseCalculo(icms.modBC)
                .SetarValorBaseCalculo(icms.vBC)
                .SetarPercentualReducaoBaseCalculo(icms.pRedBC)
                .SetarPercentualIcms(icms.pICMS)
                .SetarValorIcms(icms.vICMS)
                .SetarValorSubstituicaoTributaria(icms.vICMSST)
                .SetarModalidadeBaseCalculoSt(icms.modBCST)
                .SetarPercentualMva(icms.pMVAST)
                .SetarValorBaseCalculoSt(icms.vBCST)
                .SetarPercentualInterno(icms.pICMSST)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .SetarCodigoSituacaoTributaria(situacaoTributaria.IsNotNull() ? situacaoTributaria.Codigo : icms.CST)
                .SetarPercentualBaseCalculo(100 - icms.pRedBC)
                .SetarPercentualBaseCalculoSt(100 - icms.pRedBCST)
                .SetarEnviarCodigoBeneficioFiscal(true)
                .Criar();
        }
    }
}
