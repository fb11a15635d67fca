/*
 * Reads room groupings through the base repository and, after both the paged asynchronous query
 * and the plain specification query, attaches to each grouping the company products whose ids its
 * Itens list holds. Both Find overrides hand their results to Preencher, which loads the products
 * through the injected product repository.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class AgrupamentoQuartoRepositoryRead : RepositoryRead<AgrupamentoQuarto>, IAgrupamentoQuartoRepositoryRead
    {

        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoRepositoryRead;

        public AgrupamentoQuartoRepositoryRead(IProdutoServicoEmpresaRepositoryRead produtoServicoRepositoryRead)
        {
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
        }

        public async override Task<IPage<AgrupamentoQuarto>> Find(ISpecification<AgrupamentoQuarto> specification, string informacao, short pagina = 1, int tamanho = int.MaxValue, SortType pSort = SortType.Ascending, System.Linq.Expressions.Expression<Func<AgrupamentoQuarto, object>> pOrderBy = null)
        {
            var lstAgrupamentoQuarto = await base.Find(specification, informacao, pagina, tamanho, pSort, pOrderBy);

            // Only the current page's Lista is filled; the page object itself is returned as the
            // base query built it.
            Preencher(lstAgrupamentoQuarto.Lista);

            return lstAgrupamentoQuarto;
        }

        public override IEnumerable<AgrupamentoQuarto> Find(ISpecification<AgrupamentoQuarto> specification)
        {
            var lstAgrupamentoQuarto = base.Find(specification);

            Preencher(lstAgrupamentoQuarto);

            return lstAgrupamentoQuarto;
        }

        /// <summary>
        /// Loads products for every grouping with a single GetIn query over all item ids, then
        /// filters that list in memory per grouping. Example: groupings with Itens [1,2] and [2,3]
        /// query ids 1, 2, 2, 3; the first receives products 1 and 2, the second 2 and 3. Distinct
        /// only removes repeats inside one grouping's Itens.
        /// </summary>
        private void Preencher(IEnumerable<AgrupamentoQuarto> agrupamentos)
        {
            var todosProdutos = _produtoServicoRepositoryRead
                .GetIn(y => y.Id, agrupamentos.SelectMany(x => x.Itens.Distinct()))
                .ToListEmptyWhenNull();

            foreach (var agrupamentoQuarto in agrupamentos)
            {
                IEnumerable<ProdutoServicoEmpresa> produtos = todosProdutos.Where(x => x.Id.In(agrupamentoQuarto.Itens.ToArray()));
                agrupamentoQuarto.PreencherProdutos(produtos);
            }
        }
    }
}
