/*
 * Turns the ICMS90 group of an item read from an imported NF-e XML into an IPercentualDigitado
 * through PercentualDigitadoFactory, as an extension method on ICMS90. It copies the widest set of
 * any ICMS mapping here: own ICMS, ST, FCP and FCP ST, exemption, and deferral values. Both base
 * percentages are derived from the XML reductions, and the operação fiscal is kept by its Id as
 * text.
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
    /// Projetar dados do grupo 90 do icms  do xml para objeto de dominio
    /// </summary>
    public static class Icms90Projection
    {
        public static IPercentualDigitado Morfar(
            this ICMS90 icms,
            OperacaoFiscal operacaoFiscal,
            ISituacaoTributaria situacaoTributaria)
        {
            //percentual
            var percentualDigitado = FluentFactory<PercentualDigitadoFactory>.Init()
                .SetarCodigoOrigemMercadoria(icms.orig)
                .SetarCodigoSituacaoTributaria(icms.CST)
                .SetarModalidadeBaseCalculo(icms.modBC)
                .SetarValorBaseCalculo(icms.vBC)
                .SetarPercentualReducaoBaseCalculo(icms.pRedBC)
                .SetarPercentualIcms(icms.pICMS)
                .SetarValorIcms(icms.vICMS)
                .SetarModalidadeBaseCalculoSt(icms.modBCST)
                .SetarPercentualMva(icms.pMVAST)
                .SetarValorBaseCalculoSt(icms.vBCST)
                .SetarPercentualInterno(icms.pICMSST)
                .SetarValorSubstituicaoTributaria(icms.vICMSST)
                .SetarPercentualFundoCombatePobrezaInterno(icms.pFCP)
                .SetarValorFundoCombatePobrezaInterno(icms.vFCP)
                .SetarPercentualFundoCombatePobrezaStInterno(icms.pFCPST)
                .SetarValorFundoCombatePobrezaStInterno(icms.vFCPST)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .SetarValorIcmsDesonerado(icms.vICMSDeson)
                .SetarIndicadorDesoneracao(icms.indDeduzDeson)
                .SetarMotivoDesoneracaoIcms(MotivosDesoneracaoICMS.ObterPorCodigo(icms.motDesICMS))
                .SetarCodigoSituacaoTributaria(
                    situacaoTributaria.IsNotNull() ? situacaoTributaria.Codigo : icms.CST)
                .SetarPercentualBaseCalculo(100 - icms.pRedBC)
                .SetarPercentualBaseCalculoSt(100 - icms.pRedBCST)
                .SetarEnviarCodigoBeneficioFiscal(true)
                .SetarPercentualDiferimento(icms.pDif)
                .SetarValorDiferido(icms.vICMSDif)
                .SetarPercentualFundoCombatePobrezaDiferimento(icms.pFCPDif)
                .SetarValorFundoCombatePobrezaDiferimento(icms.vFCPDif)
                .SetarValorFundoCombatePobrezaEfetivo(icms.vFCPEfet)
                .Criar();

            return percentualDigitado;
        }
    }
}
