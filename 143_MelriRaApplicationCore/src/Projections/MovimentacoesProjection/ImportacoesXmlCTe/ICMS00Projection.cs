/*
 * Converts the ICMS00 tax group of an imported CT-e into a domain IPercentualDigitado. There is
 * one extension method for the standard CT-e class and one for the other-services CT-e class. Both
 * run the same fluent chain on a new PercentualDigitadoFactory: fixed origin and modality codes of
 * 0, the CST text converted to an integer by HelperString.ToInt, and the base, rate and tax values
 * copied unchanged. The fiscal operation's Id is stored as a string reference, and Criar then
 * builds the result.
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
    public static class ICMS00Projection
    {
        /// <summary>
        /// Extension on the standard CT-e ICMS00 type; operacaoFiscal must not be null, because its
        /// Id is read to set the reference.
        /// </summary>
        public static IPercentualDigitado Morfar(this ConhecCTe.ICMS00 icms, OperacaoFiscal operacaoFiscal)
        {
            return FluentFactory<PercentualDigitadoFactory>.Init().SetarCodigoOrigemMercadoria(0)
                                                  .SetarCodigoSituacaoTributaria(HelperString.ToInt(icms.CST))
                                                  .SetarModalidadeBaseCalculo(0)
                                                  .SetarValorBaseCalculo(icms.ValorBaseCalculo)
                                                  .SetarPercentualIcms(icms.PercentualIcms)
                                                  .SetarValorIcms(icms.ValorIcms)
                                                  .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                                                  .Criar();
        }

        /// <summary>
        /// Same mapping for the other-services CT-e variant; a change to one chain should be
        /// mirrored in the other.
        /// </summary>
        public static IPercentualDigitado Morfar(this ConhecOutrosCTe.ICMS00 icms, OperacaoFiscal operacaoFiscal)
        {
            return FluentFactory<PercentualDigitadoFactory>.Init().SetarCodigoOrigemMercadoria(0)
                                                  .SetarCodigoSituacaoTributaria(HelperString.ToInt(icms.CST))
                                                  .SetarModalidadeBaseCalculo(0)
                                                  .SetarValorBaseCalculo(icms.ValorBaseCalculo)
                                                  .SetarPercentualIcms(icms.PercentualIcms)
                                                  .SetarValorIcms(icms.ValorIcms)
                                                  .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                                                  .Criar();
        }
    }
}
