/*
 * Turns the ISSQN group of an imported NF-e XML into an IISSDigitado through ISSDigitadoFactory,
 * copying the base, rate and amount and referencing the operação fiscal by its Id as text.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.U01;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    /// <summary>
    /// Projetar dados do imposto ISS do xml para objeto de dominio 
    /// </summary>
    public static class IssProjection
    {
        public static IISSDigitado Morfar(this ISSQN issqn, OperacaoFiscal operacaoFiscal)
        {
            // When the XML has no ISSQN group, the caller receives null instead of an empty entry.
            if (issqn.IsNull())
            {
                return null;
            }

            var issDigitado = FluentFactory<ISSDigitadoFactory>.Init()
                .SetarValorBaseCalculo(issqn.vBC)
                .SetarPercentual(issqn.vAliq)
                .SetarValorIss(issqn.vISSQN)
                .SetarCodigoCstISS(CSTISSValueObjectService.CstIssNaoTributado)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .Criar();

            return issDigitado;
        }
    }
}
