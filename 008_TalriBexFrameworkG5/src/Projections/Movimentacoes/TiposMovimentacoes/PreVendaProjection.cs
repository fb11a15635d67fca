/*
 * Builds a PreVendaConversao from a Movimentacao: the base projection first, then the price table
 * id, then an optional seller taken from the fiscal document's person history.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;
using System.Linq;
using TalriBex.FrameworkG5.Projections.Movimentacoes.Base;
using TalriBex.FrameworkG5.Projections.Pessoas.Validations;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class PreVendaProjection
    {
        public static PreVendaConversao CriarPreVenda(this Movimentacao movimentacao)
        {
            var movimentacaoTabelaPreco = movimentacao.MovimentacaoTabelaPreco;
            var preVendaConversao = new PreVendaConversao();

            MovimentacaoBaseProjection.ProjetarMovimentacao(preVendaConversao, movimentacao);
            // A movement without a price table passes 0, the default int, instead of throwing.
            preVendaConversao.SetarPreVenda(movimentacaoTabelaPreco?.TabelaPrecoId ?? default(int));
            SetarPreVendaVendedorHistorico(preVendaConversao, movimentacao.MovimentacaoDocumentoFiscal);

            return preVendaConversao;
        }

        private static void SetarPreVendaVendedorHistorico(PreVendaConversao preVendaConversao, MovimentacaoDocumentoFiscal documentoFiscal)
        {
            // Only the first history entry whose Tipo is Vendedor is used, and any further sellers
            // are ignored. MovimentacaoDocumentoFiscal and its history list must be non-null.
            var movimentacaoPessoaHistorico = documentoFiscal.MovimentacoesPessoaHistorico.FirstOrDefault(p => p.Tipo == TipoCadastroDaPessoa.Vendedor);

            // When no seller is recorded, the conversion is returned without calling
            // SetarVendedor.
            if (movimentacaoPessoaHistorico.IsNull())
            {
                return;
            }

            // TipoCalculo is passed through ValidaClassificacaoPessoa, and that result is turned
            // into a name string by GetNameEnum before being stored with the seller's id and name.
            var classificacaoVendedor = movimentacaoPessoaHistorico.TipoCalculo.ValidaClassificacaoPessoa().GetNameEnum();
            preVendaConversao.SetarVendedor(movimentacaoPessoaHistorico.IdPessoa, movimentacaoPessoaHistorico.Nome, classificacaoVendedor);
        }
    }
}
