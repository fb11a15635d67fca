/*
 * Converts the ICMS20 tax group of an imported CT-e into an IPercentualDigitado, once for the
 * standard CT-e type and once for the other-services type, through identical fluent chains on
 * PercentualDigitadoFactory. Besides what the ICMS00 mapping sets, the chain carries the
 * base-reduction percentage read from the document. Origin and modality stay fixed at 0, the CST
 * text becomes an integer through HelperString.ToInt, and the fiscal operation's Id becomes the
 * reference string before Criar builds the object.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using ConhecCTe = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.TiposICMS;
using ConhecOutrosCTe = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.TiposICMS;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlCTe
{
    public static class ICMS20Projection
    {
        /// <summary>
        /// Standard CT-e variant. Every value comes straight from the icms group and nothing is
        /// computed here, so the base value is stored exactly as the document states it, already
        /// reduced or not.
        /// </summary>
        public static IPercentualDigitado Morfar(this ConhecCTe.ICMS20 icms, OperacaoFiscal operacaoFiscal)
        {
            return FluentFactory<PercentualDigitadoFactory>.Init().SetarCodigoOrigemMercadoria(0)
                                                  .SetarCodigoSituacaoTributaria(HelperString.ToInt(icms.CST))
                                                  .SetarModalidadeBaseCalculo(0)
                                                  .SetarPercentualReducaoBaseCalculo(icms.PercentualReducaoBaseCalculo)
                                                  .SetarValorBaseCalculo(icms.ValorBaseCalculo)
                                                  .SetarPercentualIcms(icms.PercentualIcms)
                                                  .SetarValorIcms(icms.ValorIcms)
                                                  .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                                                  .Criar();
        }

        /// <summary>
        /// Other-services CT-e variant with the same chain; keep both in step when the field list
        /// changes.
        /// </summary>
        public static IPercentualDigitado Morfar(this ConhecOutrosCTe.ICMS20 icms, OperacaoFiscal operacaoFiscal)
        {
            return FluentFactory<PercentualDigitadoFactory>.Init().SetarCodigoOrigemMercadoria(0)
                                                  .SetarCodigoSituacaoTributaria(HelperString.ToInt(icms.CST))
                                                  .SetarModalidadeBaseCalculo(0)
                                                  .SetarPercentualReducaoBaseCalculo(icms.PercentualReducaoBaseCalculo)
                                                  .SetarValorBaseCalculo(icms.ValorBaseCalculo)
                                                  .SetarPercentualIcms(icms.PercentualIcms)
                                                  .SetarValorIcms(icms.ValorIcms)
                                                  .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                                                  .Criar();
        }
    }
}
