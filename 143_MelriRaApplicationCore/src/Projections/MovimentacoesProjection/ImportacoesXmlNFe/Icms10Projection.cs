/*
 * Maps the ICMS10 group, own ICMS plus tax substitution, into an IPercentualDigitado. The own-ICMS
 * fields (mode, base, rate and value) are copied first. The ST block follows: ST base mode and
 * value, pMVAST, the internal ST rate and the ST value, then the FCP rates and values for both the
 * own operation and ST.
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
    public static class Icms10Projection
    {
        /// <summary>
        /// A null operacaoFiscal throws when its Id is read; situacaoTributaria is optional.
        /// </summary>
        public static IPercentualDigitado Morfar(this ICMS10 icms,
            OperacaoFiscal operacaoFiscal,ISituacaoTributaria situacaoTributaria)
        {
            // The CST is passed twice: the later call uses situacaoTributaria.Codigo when present
            // and icms.CST otherwise. Both base percentages are fixed at 100, as no reduction
            // field is read.
            return FluentFactory<PercentualDigitadoFactory>.Init()
                .SetarCodigoOrigemMercadoria(icms.orig)
                .SetarCodigoSituacaoTributaria(icms.CST)
                .SetarModalidadeBaseCalculo(icms.modBC)
                .SetarValorBaseCalculo(icms.vBC)
                .SetarPercentualIcms(icms.pICMS)
                .SetarValorIcms(icms.vICMS)
                .SetarModalidadeBaseCalculoSt(icms.modBCST)
                .SetarValorBaseCalculoSt(icms.vBCST)
                .SetarPercentualMva(icms.pMVAST)
                .SetarPercentualInterno(icms.pICMSST)
                .SetarValorSubstituicaoTributaria(icms.vICMSST)
                .SetarPercentualFundoCombatePobrezaInterno(icms.pFCP)
                .SetarValorFundoCombatePobrezaInterno(icms.vFCP)
                .SetarPercentualFundoCombatePobrezaStInterno(icms.pFCPST)
                .SetarValorFundoCombatePobrezaStInterno(icms.vFCPST)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .SetarCodigoSituacaoTributaria(situacaoTributaria.IsNotNull() ? situacaoTributaria.Codigo : icms.CST)
                .SetarPercentualBaseCalculo(100)
                .SetarPercentualBaseCalculoSt(100)
                .SetarEnviarCodigoBeneficioFiscal(true)
                .Criar();
        }
    }
}
