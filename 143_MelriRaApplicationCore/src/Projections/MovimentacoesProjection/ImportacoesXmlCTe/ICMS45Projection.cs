/*
 * Maps the ICMS45 group of an imported CT-e, for both the standard and the other-services CT-e
 * types, into an IPercentualDigitado. The chain sets only three things: the fixed origin code 0,
 * the CST converted by HelperString.ToInt, and the fiscal operation's Id as a string reference.
 * Unlike the ICMS00 and ICMS20 mappings, it passes no base, rate or tax value to the factory and
 * makes no modality call.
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
    public static class ICMS45Projection
    {
        /// <summary>
        /// Standard CT-e overload; operacaoFiscal is dereferenced, so it must not be null.
        /// </summary>
        public static IPercentualDigitado Morfar(this ConhecCTe.ICMS45 icms, OperacaoFiscal operacaoFiscal)
        {
            return FluentFactory<PercentualDigitadoFactory>.Init().SetarCodigoOrigemMercadoria(0)
                                                  .SetarCodigoSituacaoTributaria(HelperString.ToInt(icms.CST))
                                                  .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                                                  .Criar();
        }

        /// <summary>
        /// Other-services overload with the identical chain.
        /// </summary>
        public static IPercentualDigitado Morfar(this ConhecOutrosCTe.ICMS45 icms, OperacaoFiscal operacaoFiscal)
        {
            return FluentFactory<PercentualDigitadoFactory>.Init().SetarCodigoOrigemMercadoria(0)
                                                  .SetarCodigoSituacaoTributaria(HelperString.ToInt(icms.CST))
                                                  .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                                                  .Criar();
        }
    }
}
