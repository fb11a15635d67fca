/*
 * Turns the ICMS70 group of an item read from an imported NF-e XML into an IPercentualDigitado
 * through PercentualDigitadoFactory, as an extension method on ICMS70. The group carries both the
 * own-operation ICMS and the substituição tributária side. For each side the code copies the base
 * mode, base, rate and amount, plus the FCP and FCP ST figures, the MVA and the exemption data.
 * Both base percentages are derived from their reductions.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    /// <summary>
    /// Projetar dados do grupo 70 do icms  do xml para objeto de dominio
    /// </summary>
    public static class Icms70Projection
    {
        public static IPercentualDigitado Morfar(this ICMS70 icms,
            OperacaoFiscal operacaoFiscal,
            ISituacaoTributaria situacaoTributaria)
        {
            //percentual
            var percentualDigitado = FluentFactory<PercentualDigitadoFactory>.Init()
                .SetarCodigoSituacaoTributaria(icms.CST)
                .SetarCodigoOrigemMercadoria(icms.orig)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .SetarValorBaseCalculoSt(icms.vBCST)
                .SetarValorSubstituicaoTributaria(icms.vICMSST)
                .SetarValorBaseCalculo(icms.vBC)
                .SetarValorIcms(icms.vICMS)
                .SetarModalidadeBaseCalculo(icms.modBC)
                .SetarModalidadeBaseCalculoSt(icms.modBCST)
                .SetarPercentualFundoCombatePobrezaStInterno(icms.pFCPST)
                .SetarValorFundoCombatePobrezaStInterno(icms.vFCPST)
                .SetarPercentualIcms(icms.pICMS)
                .SetarPercentualBaseCalculoSt(100 - icms.pRedBCST)
                .SetarPercentualMva(icms.pMVAST)
                .SetarPercentualInterno(icms.pICMSST)
                .SetarPercentualBaseCalculo(100 - icms.pRedBC)
                .SetarPercentualFundoCombatePobrezaInterno(icms.pFCP)
                .SetarValorFundoCombatePobrezaInterno(icms.vFCP)
                .SetarPercentualReducaoBaseCalculo(icms.pRedBC)
                .SetarPercentualReducaoBaseCalculoSt(icms.pRedBCST)
                .SetarValorIcmsDesonerado(icms.vICMSDeson)
                .SetarIndicadorDesoneracao(icms.indDeduzDeson)
                .SetarMotivoDesoneracaoIcms(MotivosDesoneracaoICMS.ObterPorCodigo(icms.motDesICMS))
                .SetarCodigoSituacaoTributaria(
                    situacaoTributaria.IsNotNull() ? situacaoTributaria.Codigo : icms.CST)
                .SetarEnviarCodigoBeneficioFiscal(true)
                .Criar();

            return percentualDigitado;
        }
    }
}
