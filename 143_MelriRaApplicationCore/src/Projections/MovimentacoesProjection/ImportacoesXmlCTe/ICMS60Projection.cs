/*
 * Maps the ICMS60 group of a standard CT-e into an IPercentualDigitado. Only the ConhecCTe alias
 * is imported here, so this class has a single overload.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using ConhecCTe = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.TiposICMS;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlCTe
{
    public static class ICMS60Projection
    {
        /// <summary>
        /// Instead of the ordinary base and tax values, this copies the retained substitution base
        /// and the retained substitution tax from the document. It also sets the CST, parsed to an
        /// integer, and the fiscal operation's Id as the reference.
        /// </summary>
        public static IPercentualDigitado Morfar(this ConhecCTe.ICMS60 icms, OperacaoFiscal operacaoFiscal)
        {
            return FluentFactory<PercentualDigitadoFactory>.Init().SetarCodigoOrigemMercadoria(0)
                                                  .SetarCodigoSituacaoTributaria(HelperString.ToInt(icms.CST))
                                                  .SetarBaseCalculoStRetido(icms.ValorBaseCalculoSTRetido)
                                                  .SetarValorIcmsStRetido(icms.ValorIcmsSTRetido)
                                                  .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                                                  .Criar();
        }
    }
}
