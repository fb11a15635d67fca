/*
 * Maps the ICMS90 group of an imported CT-e into an IPercentualDigitado for both the standard and
 * the other-services CT-e types. Its chain sets the most fields of these projections: the base
 * value, base-reduction percentage, rate and tax value, plus the document's credit value, which
 * goes to SetarValorCreditoSimplesNacional. As in the sibling projections, origin and modality are
 * fixed at 0 and the CST string is converted with HelperString.ToInt. The fiscal operation's Id
 * becomes the reference before Criar runs.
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
    public static class ICMS90Projection
    {
        /// <summary>
        /// Standard CT-e overload. The source property ValorCredito feeds the Simples Nacional
        /// credit setter, so a rename on either side must keep this pairing. Every amount is copied
        /// as read; nothing is derived.
        /// </summary>
        public static IPercentualDigitado Morfar(this ConhecCTe.ICMS90 icms, OperacaoFiscal operacaoFiscal)
        {
            return FluentFactory<PercentualDigitadoFactory>.Init().SetarCodigoOrigemMercadoria(0)
                                                  .SetarCodigoSituacaoTributaria(HelperString.ToInt(icms.CST))
                                                  .SetarModalidadeBaseCalculo(0)
                                                  .SetarValorBaseCalculo(icms.ValorBaseCalculo)
                                                  .SetarPercentualReducaoBaseCalculo(icms.PercentualReducaoBaseCalculo)
                                                  .SetarPercentualIcms(icms.PercentualIcms)
                                                  .SetarValorIcms(icms.ValorIcms)
                                                  .SetarValorCreditoSimplesNacional(icms.ValorCredito)
                                                  .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                                                  .Criar();
        }

        /// <summary>
        /// Other-services overload with the same chain; changes to the field list should be applied
        /// to both overloads.
        /// </summary>
        public static IPercentualDigitado Morfar(this ConhecOutrosCTe.ICMS90 icms, OperacaoFiscal operacaoFiscal)
        {
            return FluentFactory<PercentualDigitadoFactory>.Init().SetarCodigoOrigemMercadoria(0)
                                                  .SetarCodigoSituacaoTributaria(HelperString.ToInt(icms.CST))
                                                  .SetarModalidadeBaseCalculo(0)
                                                  .SetarValorBaseCalculo(icms.ValorBaseCalculo)
                                                  .SetarPercentualReducaoBaseCalculo(icms.PercentualReducaoBaseCalculo)
                                                  .SetarPercentualIcms(icms.PercentualIcms)
                                                  .SetarValorIcms(icms.ValorIcms)
                                                  .SetarValorCreditoSimplesNacional(icms.ValorCredito)
                                                  .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                                                  .Criar();
        }
    }
}
