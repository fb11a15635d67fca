/*
 * Turns the ICMSSN201 group of an item read from an imported NF-e XML into an IPercentualDigitado
 * through PercentualDigitadoFactory, as an extension method on ICMSSN201. It copies the
 * substituição tributária data (base mode, MVA, base, internal rate and amount), the pCredSN
 * credit percentage and amount, and the FCP ST figures. Both base percentages are fixed at 100,
 * and the operação fiscal is kept by its Id as text.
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
    /// Projetar dados do grupo 201 do icms  do xml para objeto de dominio
    /// </summary>
    public static class IcmsSn201Projection
    {
        public static IPercentualDigitado Morfar(
            this ICMSSN201 icms,
            OperacaoFiscal operacaoFiscal,
            ISituacaoTributaria situacaoTributaria)
        {

            var percentualDigitado = FluentFactory<PercentualDigitadoFactory>.Init()
                .SetarCodigoOrigemMercadoria(icms.orig)
                .SetarCodigoSituacaoTributaria(icms.CSOSN)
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
                .SetarPercentualBaseCalculo(100)
                .SetarPercentualBaseCalculoSt(100)
                .SetarEnviarCodigoBeneficioFiscal(true)
                .Criar();

            return percentualDigitado;
        }
    }
}
