/*
 * Turns the ICMS51 group of an item read from an imported NF-e XML into an IPercentualDigitado
 * through PercentualDigitadoFactory, as an extension method on ICMS51. The XML's base mode, base
 * reduction, base value, rate and ICMS amount are copied. The base percentage is derived from the
 * reduction, and the operação fiscal is kept by its Id as text.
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
    /// Projetar dados do grupo 51 do icms  do xml para objeto de dominio
    /// </summary>
    public static class Icms51Projection
    {
        public static IPercentualDigitado Morfar(
            this ICMS51 icms,
            OperacaoFiscal operacaoFiscal,
            ISituacaoTributaria situacaoTributaria)
        {

            var percentualDigitado = FluentFactory<PercentualDigitadoFactory>.Init()
                .SetarCodigoOrigemMercadoria(icms.orig)
                .SetarCodigoSituacaoTributaria(icms.CST)
                .SetarModalidadeBaseCalculo(icms.modBC)
                .SetarPercentualReducaoBaseCalculo(icms.pRedBC)
                .SetarValorBaseCalculo(icms.vBC)
                .SetarPercentualIcms(icms.pICMS)
                .SetarValorIcms(icms.vICMS)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .SetarCodigoSituacaoTributaria(
                    situacaoTributaria.IsNotNull() ? situacaoTributaria.Codigo : icms.CST)
                .SetarPercentualBaseCalculo(100 - icms.pRedBC)
                .SetarPercentualBaseCalculoSt(100)
                .SetarEnviarCodigoBeneficioFiscal(true)
                .Criar();

            return percentualDigitado;
        }
    }
}
