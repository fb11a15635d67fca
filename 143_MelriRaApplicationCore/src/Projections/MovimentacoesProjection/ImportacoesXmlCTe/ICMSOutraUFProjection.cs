/*
 * Maps the ICMSOutraUF group of an imported CT-e, for the standard and the other-services types,
 * into an IPercentualDigitado. The source properties carry an OutraUf suffix, yet each one goes to
 * the ordinary factory setter: reduction percentage, base value, rate and tax value. Apart from
 * the CST, nothing in this chain marks these values as coming from this group rather than from
 * ICMS00 or ICMS20. Origin and modality are fixed at 0, the CST is converted by
 * HelperString.ToInt, and the fiscal operation's Id is stored as the reference string.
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
    public static class ICMSOutraUFProjection
    {
        /// <summary>
        /// Standard CT-e overload; reading operacaoFiscal.Id requires a fiscal operation that is
        /// not null.
        /// </summary>
        public static IPercentualDigitado Morfar(this ConhecCTe.ICMSOutraUF icms, OperacaoFiscal operacaoFiscal)
        {
            return FluentFactory<PercentualDigitadoFactory>.Init().SetarCodigoOrigemMercadoria(0)
                                                  .SetarCodigoSituacaoTributaria(HelperString.ToInt(icms.CST))
                                                  .SetarModalidadeBaseCalculo(0)
                                                  .SetarPercentualReducaoBaseCalculo(icms.PercentualReducaoBaseCalculoOutraUf)
                                                  .SetarValorBaseCalculo(icms.ValorBaseCalculoOutraUf)
                                                  .SetarPercentualIcms(icms.PercentualIcmsOutraUf)
                                                  .SetarValorIcms(icms.ValorIcmsOutraUf)
                                                  .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                                                  .Criar();
        }

        /// <summary>
        /// Other-services overload, kept identical to the one above.
        /// </summary>
        public static IPercentualDigitado Morfar(this ConhecOutrosCTe.ICMSOutraUF icms, OperacaoFiscal operacaoFiscal)
        {
            return FluentFactory<PercentualDigitadoFactory>.Init().SetarCodigoOrigemMercadoria(0)
                                                  .SetarCodigoSituacaoTributaria(HelperString.ToInt(icms.CST))
                                                  .SetarModalidadeBaseCalculo(0)
                                                  .SetarPercentualReducaoBaseCalculo(icms.PercentualReducaoBaseCalculoOutraUf)
                                                  .SetarValorBaseCalculo(icms.ValorBaseCalculoOutraUf)
                                                  .SetarPercentualIcms(icms.PercentualIcmsOutraUf)
                                                  .SetarValorIcms(icms.ValorIcmsOutraUf)
                                                  .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                                                  .Criar();
        }
    }
}
