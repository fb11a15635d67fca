/*
 * Loads stock rows from Firebird and assembles them into Tb_Estoque objects, then turns that
 * loaded list into product and service entries. ObterListaDeEstoques reads identifiers, products,
 * services and serials as flat lists, then reads composition items, compositions and stock rows
 * through mapper projections fed with lookups of the earlier results. The assembled list is kept
 * in _estoques, which ObterListaDeProdutosServicos reads, so ObterListaDeEstoques must run first.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceNordetra.Mappers;
using TalriBex.ServiceNordetra.Objects.Estoques;
using TalriBex.ServiceNordetra.Queries;
using TalriBex.ServiceNordetra.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.ServiceNordetra.Services
{
    public class EstoqueService : IEstoqueService
    {
        private readonly FirebirdContext _firebirdContext;
        /// <summary>
        /// Acts as both the cache and the not-loaded marker; an empty database result leaves it
        /// empty, so all seven queries run again on the next call.
        /// </summary>
        private IEnumerable<Tb_Estoque> _estoques = Enumerable.Empty<Tb_Estoque>();

        public EstoqueService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<Tb_Estoque>> ObterListaDeEstoques()
        {
            if (_estoques.Any())
            {
                return _estoques;
            }

            var sqlEstoqueIdentificador = new EstoqueIdentificadorQuery().SqlQuery().CommandText;
            var indentificadores = await _firebirdContext.QueryManyAsync<Tb_Est_Identificador>(sqlEstoqueIdentificador);

            var sqlEstoqueProdutos = new EstoqueProdutoQuery().SqlQuery().CommandText;
            var estoqueProdutos = await _firebirdContext.QueryManyAsync<Tb_Est_Produto>(sqlEstoqueProdutos);

            var sqlEstoqueServicos = new EstoqueServicoQuery().SqlQuery().CommandText;
            var estoquesServicos = await _firebirdContext.QueryManyAsync<Tb_Est_Servico>(sqlEstoqueServicos);

            var sqlEstoqueSeriais = new EstoqueSerialQuery().SqlQuery().CommandText;
            var estoquesSeriais = await _firebirdContext.QueryManyAsync<Tb_Est_Serial>(sqlEstoqueSeriais);

            // Composition items come after identifiers because their mapper receives identifiers
            // keyed by Id_Identificador, and compositions come next because their mapper receives
            // these items keyed by Id_Composicao.
            var sqlItensComposicao = new ComposicaoItemQuery().SqlQuery();
            var itensComposicoes = await _firebirdContext.QueryAsync<Tb_Est_Comp_Item>(sqlItensComposicao, new MapperProjectionComposicaoItem(indentificadores.ToLookup(i => i.Id_Identificador)));

            var sqlComposicao = new ComposicaoQuery().SqlQuery();
            var composicoes = await _firebirdContext.QueryAsync<Tb_Est_Composicao>(sqlComposicao, new MapperProjectionComposicao(itensComposicoes.ToLookup(c => c.Id_Composicao)));

            var sqlEstoques = new EstoqueQuery().SqlQuery();
            // Each lookup gives the stock mapper the children of one stock row: identifiers by
            // Id_Estoque, and products, services, serials and compositions by Id_Identificador; a
            // key with no entries yields an empty group.
            _estoques = await _firebirdContext.QueryAsync<Tb_Estoque>(sqlEstoques, new MapperProjectionEstoque(
                indentificadores.ToLookup(i => i.Id_Estoque), estoqueProdutos.ToLookup(e => e.Id_Identificador),
                estoquesServicos.ToLookup(e => e.Id_Identificador), estoquesSeriais.ToLookup(e => e.Id_Identificador),
                composicoes.ToLookup(c => c.Id_Identificador)));

            return _estoques;
        }

        public async Task<IEnumerable<ProdutoServico>> ObterListaDeProdutosServicos(IEnumerable<TributacaoEstadual> tributacoesEstaduais, ILookup<string, Tb_Uni_Medida> unidadesMedidas)
        {
            var produtoServicoLista = new ProdutoServicoLista(tributacoesEstaduais, unidadesMedidas);
            // Uses only the cached _estoques; if ObterListaDeEstoques has not completed it is
            // still empty, so no stock entries are added.
            produtoServicoLista.AdicionarProdutosEServicos(_estoques);

            return await Task.FromResult(produtoServicoLista.ProdutosServicos);
        }
    }
}
