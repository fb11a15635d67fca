/*
 * Loads Estoque rows from Firebird once per service instance and drops those with a null or empty
 * Descricao. The result is kept in _estoques. It then builds a ProdutoServicoLista from that
 * cached list, plus the tax, unit and group lookups the caller passes. ObterListaDeEstoques must
 * run before ObterListaDeProdutosServicos, because the latter reads _estoques directly. Otherwise
 * the latter gets the empty sequence set by the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Cadastros;
using TalriBex.IxdeTor.Services.Interfaces;

namespace TalriBex.IxdeTor.Services
{
    public class EstoqueService : IEstoqueService
    {
        private readonly FirebirdContext _firebirdContext;
        private IEnumerable<Estoque> _estoques;
        private ProdutoServicoLista _produtoServicoLista;

        public EstoqueService(FirebirdContext firebirdContext)
        {
            _estoques = Enumerable.Empty<Estoque>();

            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<Estoque>> ObterListaDeEstoques()
        {
            // An empty cache means the data is not loaded yet, so a table whose rows all lack
            // Descricao is queried again on every call.
            if (_estoques.Any())
                return _estoques;

            var estoquesBase = await _firebirdContext.QueryManyAsync<Estoque>(new EstoqueQuery().SqlQuery().CommandText);

            _estoques = estoquesBase.Where(e => e.Descricao.IsNotNullOrEmpty()).ToList();

            return _estoques;
        }

        public async Task<IEnumerable<ProdutoServico>> ObterListaDeProdutosServicos(
                ILookup<int, TributacaoFederal> tributacoesFederais,
                IEnumerable<TributacaoEstadual> tributacoesEstaduais,
                ILookup<string, Medida> unidadesMedidas,
                ILookup<string, Grupo> grupos)
        {
            if (_produtoServicoLista.IsNotNull())
                return _produtoServicoLista.ProdutosServicos;

            // The list is built once per instance. Later calls return the same ProdutosServicos
            // and ignore the lookups they are given.
            _produtoServicoLista = new ProdutoServicoLista(tributacoesFederais, tributacoesEstaduais, unidadesMedidas, grupos);
            _produtoServicoLista.AdicionarProdutosEServicos(_estoques);

            return await Task.FromResult(_produtoServicoLista.ProdutosServicos);
        }
    }
}
