/*
 * Maps the ICMS30 group into an IPercentualDigitado using only tax substitution and desoneration
 * data; no own-ICMS base, rate or value is read. It copies the ST base mode and value, pMVAST, the
 * internal ST rate, the ST value and the ST FCP rate and value. It then sets the exempted ICMS
 * value, the deduction indicator and the reason looked up from motDesICMS.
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
    public static class Icms30Projection
    {
        /// <summary>
        /// operacaoFiscal must be non-null because its Id is read; situacaoTributaria may be null.
        /// </summary>
        public static IPercentualDigitado Morfar(this ICMS30 icms,
            OperacaoFiscal operacaoFiscal,ISituacaoTributaria situacaoTributaria)
        {
            // The second CST call uses situacaoTributaria.Codigo when present and icms.CST
            // otherwise. Both base percentages are fixed at 100.
            return FluentFactory<PercentualDigitadoFactory>.Init()
                .SetarCodigoOrigemMercadoria(icms.orig)
                .SetarCodigoSituacaoTributaria(icms.CST)
                .SetarModalidadeBaseCalculoSt(icms.modBCST)
                .SetarValorBaseCalculoSt(icms.vBCST)
                .SetarPercentualMva(icms.pMVAST)
                .SetarPercentualInterno(icms.pICMSST)
                .SetarValorSubstituicaoTributaria(icms.vICMSST)
                .SetarPercentualFundoCombatePobrezaStInterno(icms.pFCPST)
                .SetarValorFundoCombatePobrezaStInterno(icms.vFCPST)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .SetarValorIcmsDesonerado(icms.vICMSDeson)
                .SetarIndicadorDesoneracao(icms.indDeduzDeson)
                .SetarMotivoDesoneracaoIcms(MotivosDesoneracaoICMS.ObterPorCodigo(icms.motDesICMS))
                .SetarCodigoSituacaoTributaria(situacaoTributaria.IsNotNull() ? situacaoTributaria.Codigo : icms.CST)
                .SetarPercentualBaseCalculo(100)
                .SetarPercentualBaseCalculoSt(100)
                .SetarEnviarCodigoBeneficioFiscal(true)
                .Criar();
        }
    }
}
