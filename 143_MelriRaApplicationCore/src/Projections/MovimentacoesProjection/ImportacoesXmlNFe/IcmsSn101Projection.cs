/*
 * Turns the ICMSSN101 group of an item read from an imported NF-e XML into an IPercentualDigitado
 * through PercentualDigitadoFactory, as an extension method on ICMSSN101. The situation code comes
 * from CSOSN, not CST. Both base percentages are fixed at 100, and the operação fiscal is kept by
 * its Id as text.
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
    /// Projetar dados do grupo 101 do icms  do xml para objeto de dominio
    /// </summary>
    public static class IcmsSn101Projection
    {
        public static IPercentualDigitado Morfar(
            this ICMSSN101 icms,
            OperacaoFiscal operacaoFiscal,
            ISituacaoTributaria situacaoTributaria)
        {

            var percentualDigitado = FluentFactory<PercentualDigitadoFactory>.Init()
                .SetarCodigoOrigemMercadoria(icms.orig)
                .SetarCodigoSituacaoTributaria(icms.CSOSN)
                .SetarPercentualIcms(icms.pCredSN)
                .SetarValorIcms(icms.vCredICMSSN)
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
