/*
 * Turns the ICMSSN900 group of an item read from an imported NF-e XML into an IPercentualDigitado
 * through PercentualDigitadoFactory, as an extension method on ICMSSN900. It combines the own ICMS
 * fields with a base reduction, the ST fields, the pCredSN credit and the FCP ST figures. This is
 * the only CSOSN mapping here whose base percentages are derived from reductions instead of fixed
 * at 100.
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
    /// Projetar dados do grupo 900 do icms  do xml para objeto de dominio
    /// </summary>
    public static class IcmsSn900Projection
    {
        public static IPercentualDigitado Morfar(
            this ICMSSN900 icms,
            OperacaoFiscal operacaoFiscal,
            ISituacaoTributaria situacaoTributaria)
        {

            var percentualDigitado = FluentFactory<PercentualDigitadoFactory>.Init()
                .SetarCodigoOrigemMercadoria(icms.orig)
                .SetarCodigoSituacaoTributaria(icms.CSOSN)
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
                .SetarPercentualSimplesNacional(icms.pCredSN)
                .SetarValorCreditoSimplesNacional(icms.vCredICMSSN)
                .SetarPercentualFundoCombatePobrezaStInterno(icms.pFCPST)
                .SetarValorFundoCombatePobrezaStInterno(icms.vFCPST)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .SetarCodigoSituacaoTributaria(
                    situacaoTributaria.IsNotNull() ? situacaoTributaria.Codigo : icms.CSOSN)
                .SetarPercentualBaseCalculo(100 - icms.pRedBC)
                .SetarPercentualBaseCalculoSt(100 - icms.pRedBCST)
                .SetarEnviarCodigoBeneficioFiscal(true)
                .Criar();

            return percentualDigitado;
        }
    }
}
