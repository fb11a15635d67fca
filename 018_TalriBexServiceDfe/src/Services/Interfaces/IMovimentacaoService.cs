/*
 * Contract for reading movements. One call gives the highest movement id stored, and the other
 * loads the movements within an id range.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;
using TalriBex.ServiceDfe.Objects.Pessoas;
using TalriBex.ServiceDfe.Objects.PagamentosRecebimentos;
using TalriBex.ServiceDfe.Objects.ProdutosEServicos;
using TalriBex.ServiceDfe.Objects.RelacaoProdutosFornecedores;

namespace TalriBex.ServiceDfe.Services.Interfaces
{
    public interface IMovimentacaoService
    {
        Task<int> ObterMaiorIdMovimentacaoDaBase();

        /// <summary>
        /// People, products, supplier product links, CFOP mappings and payments are passed in
        /// already loaded, so callers must fetch them before this call.
        /// </summary>
        Task<IEnumerable<Movimentacao>> ObterListaDeMovimentacoes(
            int idInicial, int idFinal, IEnumerable<Pessoa> pessoas,
            IEnumerable<ProdutoServico> produtosServicos,
            IEnumerable<ItemRelacaoProdutoFornecedor> relacaoProdutosFornecedor,
            IEnumerable<RelacaoCfop> relacoesCfop,
            IEnumerable<PagarReceber> pagamentosRecebimentos);
    }
}
