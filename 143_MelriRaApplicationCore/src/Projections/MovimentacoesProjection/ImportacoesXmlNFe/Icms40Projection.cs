/*
 * Turns the ICMS40 group of an item read from an imported NF-e XML into an IPercentualDigitado,
 * built through PercentualDigitadoFactory by an extension method on ICMS40. Only the origin, the
 * situation code and the exemption data come from the XML. The referenced operação fiscal is
 * stored by its Id as text, and every other setting is fixed here.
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
    /// Projetar dados do grupo 40 do icms  do xml para objeto de dominio
    /// </summary>
    public static class Icms40Projection
    {
        public static IPercentualDigitado Morfar(
            this ICMS40 icms,
            OperacaoFiscal operacaoFiscal,
            ISituacaoTributaria situacaoTributaria)
        {

            // The situation code is the supplied ISituacaoTributaria's Codigo when it is not null,
            // otherwise the XML CST. motDesICMS is passed through
            // MotivosDesoneracaoICMS.ObterPorCodigo instead of being stored raw. Both base
            // percentages are fixed at 100 because no reduction is read from this group.
            var percentualDigitado = FluentFactory<PercentualDigitadoFactory>.Init()
                .SetarCodigoOrigemMercadoria(icms.orig)
                .SetarCodigoSituacaoTributaria(
                    situacaoTributaria.IsNotNull() ? situacaoTributaria.Codigo : icms.CST)
                .SetarMotivoDesoneracaoIcms(MotivosDesoneracaoICMS.ObterPorCodigo(icms.motDesICMS))
                .SetarValorIcmsDesonerado(icms.vICMSDeson)
                .SetarIndicadorDesoneracao(icms.indDeduzDeson)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .SetarPercentualBaseCalculo(100)
                .SetarPercentualBaseCalculoSt(100)
                .SetarEnviarCodigoBeneficioFiscal(true)
                .Criar();

            return percentualDigitado;
        }
    }
}
