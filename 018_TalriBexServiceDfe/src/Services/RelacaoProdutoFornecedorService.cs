/*
 * Turns relation rows read from file into id-based relations by looking up the supplier by CNPJ
 * and the product by internal code. The result is cached in a field so the parameterless overload
 * can return it later. The cache is filled only when the three-argument overload runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceDfe.Objects.Pessoas;
using TalriBex.ServiceDfe.Objects.ProdutosEServicos;
using TalriBex.ServiceDfe.Objects.RelacaoProdutosFornecedores;
using TalriBex.ServiceDfe.Services.Interfaces;

namespace TalriBex.ServiceDfe.Services
{
    public class RelacaoProdutoFornecedorService : IRelacaoProdutoFornecedorService
    {
        #region Parâmetros

        /// <summary>
        /// Holds the last list built by the three-argument overload. It is null until that overload
        /// has run.
        /// </summary>
        private IEnumerable<ItemRelacaoProdutoFornecedor> _itemRelacaoProdutosFornecedor;
        
        #endregion

        #region Construtores

        public RelacaoProdutoFornecedorService()
        {
        }

        #endregion

        #region Assinaturas

        /// <summary>
        /// Returns only the cached list and never rebuilds it, so calling this before the other
        /// overload yields null.
        /// </summary>
        public async Task<IEnumerable<ItemRelacaoProdutoFornecedor>> ObterListaRelacoesProdutoFornecedor()
        {
            return await Task.FromResult(_itemRelacaoProdutosFornecedor);
        }
        
        /// <summary>
        /// Método para retornar a lista de relações entre produtos e fornecedores.
        /// </summary>
        /// <param name="pessoas"></param>
        /// <param name="produtosServicos"></param>
        /// <param name="relacaoProdutosFornecedorArquivo"></param>
        /// <returns></returns>
        public async Task<IEnumerable<ItemRelacaoProdutoFornecedor>> ObterListaRelacoesProdutoFornecedor(
            ILookup<string, Pessoa> pessoas, ILookup<string, ProdutoServico> produtosServicos,
            IEnumerable<ItemRelacaoProdutoFornecedorArquivo> relacaoProdutosFornecedorArquivo)
        {
            // An ILookup indexer returns an empty sequence for a missing key, so FirstOrDefault
            // gives null when no supplier matches the Cnpj or no product matches CodigoInterno.
            // Rows missing either one are dropped. When a key has several matches, only the first
            // is used. ToList materializes the result before it is stored, so later reads of the
            // cache do not re-run the query.
            return _itemRelacaoProdutosFornecedor = await Task.FromResult(
                relacaoProdutosFornecedorArquivo.Select(relacao => new
                    {relacao, pessoa = pessoas[relacao.Cnpj].FirstOrDefault()})
                    .Select(a => new {a, produtoServico = produtosServicos[a.relacao.CodigoInterno].FirstOrDefault()})
                    .Where(a => a.produtoServico.IsNotNull() && a.a.pessoa.IsNotNull())
                    .Select(a => new ItemRelacaoProdutoFornecedor
                    {
                        CodigoProdutoFornecedor = a.a.relacao.CodigoFornecedor,
                        IdFornecedor = a.a.pessoa.Id,
                        IdProdutoServico = a.produtoServico.Id
                    }).ToList());
        }

        #endregion

    }
}
