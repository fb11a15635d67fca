/*
 * Contract for reading Movimentacao records asynchronously. One call returns the largest movement
 * id, and two list calls take an id range together with people, products, federal taxes and
 * payables that the caller has already loaded.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;
using TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos;
using TalriBex.ServiceRalnora.Objects.Pessoas;

namespace TalriBex.ServiceRalnora.Services.Interfaces
{
    public interface IMovimentacaoService
    {
        Task<int> ObterMaiorIdMovimentacaoDaBase();
        
        /// <summary>
        /// Both list methods share this signature, so callers must load the four reference
        /// collections before asking for either kind of movement.
        /// </summary>
        Task<IEnumerable<Movimentacao>> ObterListaDeMovimentacoesComReferencias(
            int idInicial, 
            int idFinal,
            IEnumerable<Pessoa> pessoas, 
            IEnumerable<ProdutoServico> produtosServicos, 
            IEnumerable<TributacaoFederal> tributacoesFederais,
            IEnumerable<PagarReceber> pagamentosRecebimentos);

        Task<IEnumerable<Movimentacao>> ObterListaDeMovimentacoesSemReferencias(
            int idInicial, 
            int idFinal, 
            IEnumerable<Pessoa> pessoas,
            IEnumerable<ProdutoServico> produtosServicos, 
            IEnumerable<TributacaoFederal> tributacoesFederais,
            IEnumerable<PagarReceber> pagamentosRecebimentos);
    }
}
