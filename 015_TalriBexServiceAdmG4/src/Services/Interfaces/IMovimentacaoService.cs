/*
 * Asynchronous contract for loading movements by id range. A caller can first read the highest
 * movement id in the database, then request ranges from idInicial to idFinal. Already loaded
 * people, products and services, federal taxation, CFOPs and payables/receivables are passed in as
 * inputs. The two range loaders return movements without references and with references,
 * respectively.
 */
using TalriBex.ServiceAdmG4.Objects.Cfops;
using TalriBex.ServiceAdmG4.Objects.Financeiro;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface IMovimentacaoService
    {
        Task<int> ObterMaiorIdMovimentacaoDaBase();
        Task<IEnumerable<Movimentacao>> ObterListaDeMovimentacoesSemReferencias(int idInicial, int idFinal, IEnumerable<Pessoa> pessoas, IEnumerable<ProdutoEServico> produtosServicos, IEnumerable<TributacaoFederal> tributacoesFederais, IEnumerable<Cfop> cfops, IEnumerable<PagarReceber> pagamentosRecebimentos);
        Task<IEnumerable<Movimentacao>> ObterListaDeMovimentacoesComReferencias(int idInicial, int idFinal, IEnumerable<Pessoa> pessoas, IEnumerable<ProdutoEServico> produtosServicos, IEnumerable<TributacaoFederal> tributacoesFederais, IEnumerable<Cfop> cfops, IEnumerable<PagarReceber> pagamentosRecebimentos);
    }
}
