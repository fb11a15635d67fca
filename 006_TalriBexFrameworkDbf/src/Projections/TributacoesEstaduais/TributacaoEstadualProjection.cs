/*
 * Builds one TributacaoEstadualConversao per state tax rule and numbers the rules in input order.
 * Each rule gets an internal rate, an interstate rate and a rate for the selected company's state,
 * and the rates are validated afterwards. The numbering is written back onto the source objects'
 * Id, so any other code holding the same instances sees the new values.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;
using TalriBex.Framework.Models.Enums.TributacoesEstaduais;
using TalriBex.Framework.Services.Dados;
using TalriBex.FrameworkDbf.Objects.TribuacaoEstadual;

namespace TalriBex.FrameworkDbf.Projections.TributacoesEstaduais
{
    public static class TributacaoEstadualProjection
    {
        public static IEnumerable<TributacaoEstadualConversao> ProjectListModelAsConversao(this IEnumerable<TributacaoEstadual> tributacoesEstaduais)
        {
            // Every element shares this counter, and ToList forces the whole sequence in one pass.
            // Three inputs therefore receive Ids 1, 2 and 3, and each call starts again at 1.
            var id = 0;
            return tributacoesEstaduais.Select(t => ProjectModelAsConversao(t, ref id)).ToList();
        }

        private static void CriarPercentual(TributacaoEstadualConversao tributacaoEstadualConversao, TributacaoEstadual tributacaoEstadual, TipoCalculo tipoCalculo)
        {
            // The two calls pass the same source fields and differ only in tipoCalculo. The third
            // argument and one later argument are fixed at zero, and Percentual fills two
            // positions.
            tributacaoEstadualConversao.SetarPercentual(
                 tributacaoEstadual.CodigoSt.ToInt(),
                 tipoCalculo.GetNameEnum(),
                 0,
                 ModalidadeBaseCalculo.ValorOperacao.GetNameEnum(),
                 ModalidadeBaseCalculoSt.MargemValorAgregado.GetNameEnum(),
                 tributacaoEstadual.PercentualBc,
                 tributacaoEstadual.Percentual,
                 tributacaoEstadual.PercentualMva,
                 decimal.Zero,
                 tributacaoEstadual.PercentualBcSt,
                 tributacaoEstadual.Percentual,
                 tributacaoEstadual.PercentualDiferimento,
                 tributacaoEstadual.PercentualFcp,
                 tributacaoEstadual.PercentualFcpSt,
                 string.Empty,
                 tributacaoEstadual.Cfop > 0 ? tributacaoEstadual.Cfop : "5102".ToInt());
        }

        private static TributacaoEstadualConversao ProjectModelAsConversao(TributacaoEstadual tributacaoEstadual, ref int id)
        {
            var tributacaoEstadualConversao = new TributacaoEstadualConversao();
            tributacaoEstadual.Id = ++id;

            tributacaoEstadualConversao.SetarTributacaoEstadual(tributacaoEstadual.Id, $"Tributação Estadual N° {tributacaoEstadual.Id}");
            CriarPercentual(tributacaoEstadualConversao, tributacaoEstadual, TipoCalculo.Interno);
            CriarPercentual(tributacaoEstadualConversao, tributacaoEstadual, TipoCalculo.Interestadual);
            tributacaoEstadualConversao.CriarPercentual(InformacaoPadrao.UfCodigoIbgeEmpresaSelecionada);
            tributacaoEstadualConversao.ValidarPercentuais();

            return tributacaoEstadualConversao;
        }
    }
}
