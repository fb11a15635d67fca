/*
 * Contract for loading products and services, either directly or assembled from tax rules, units
 * and file relations that the caller has already loaded.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.ServiceDfe.Objects.ProdutosEServicos;
using TalriBex.ServiceDfe.Objects.RelacaoProdutosFornecedores;
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais;
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais;
using TalriBex.ServiceDfe.Objects.UnidadesMedidas;

namespace TalriBex.ServiceDfe.Services.Interfaces
{
    public interface IProdutoServicoService
    {
        Task<IEnumerable<ProdutoServico>> ObterListaDeProdutosEServicos();
        /// <summary>
        /// Units come as an ILookup keyed by string, so one key may map to several units. The other
        /// inputs are plain sequences, and all of them must be loaded before this call.
        /// </summary>
        Task<IEnumerable<ProdutoServico>> ObterListaDeProdutosEServicos(
            IEnumerable<TributacaoFederal> tributacoesFederais,
            IEnumerable<TributacaoEstadual> tributacoesEstaduais,
            ILookup<string, UnidadeMedida> unidadesMedida,
            IEnumerable<RelacaoProdutoServicoArquivo> relacoesProdutoServicoArquivo,
            IEnumerable<ItemRelacaoProdutoFornecedorArquivo> relacoesProdutosFornecedorArquivo);
    }
}
