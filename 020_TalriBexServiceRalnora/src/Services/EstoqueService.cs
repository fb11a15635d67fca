/*
 * Builds the stock list and the combined product-and-service list from Firebird, caching both in
 * instance fields. ObterListaDeEstoques reads CEST codes and IPI framings first, indexes each by
 * Id, then attaches one of each to every stock row. The parameterized ObterListaDeProdutosServicos
 * reuses that stock list and merges it with service rows through ProdutoServicoLista. The
 * parameterless overload only returns what that call stored, so it yields an empty sequence until
 * the other overload has run.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Queries;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.ServiceRalnora.Services
{
    public class EstoqueService : IEstoqueService
    {
        private readonly FirebirdContext _firebirdContext;
        private IEnumerable<Estoque> _estoques = Enumerable.Empty<Estoque>();
        private IEnumerable<ProdutoServico> _produtosServicos = Enumerable.Empty<ProdutoServico>();
        public EstoqueService(FirebirdContext firebirdContext)
            => _firebirdContext = firebirdContext;

        public async Task<IEnumerable<Estoque>> ObterListaDeEstoques()
        {
            if (_estoques.Any())
                return _estoques;

            var cestlSql = new CestQuery().SqlQuery();

            var tempCestCodigo = await _firebirdContext.QueryManyAsync<Cest>(cestlSql.CommandText);

            // A lookup tolerates missing and repeated Ids. A missing key gives an empty group, so
            // FirstOrDefault below yields null instead of throwing. With duplicates, the first row
            // wins.
            var cests = tempCestCodigo
                .ToLookup(c => c.Id);

            var enqIpiSql = new EnqIpiQuery().SqlQuery();

            var tempEnqIpiId = await _firebirdContext.QueryManyAsync<Enq_Ipi>(enqIpiSql.CommandText);
            var enquadramentosIpi = tempEnqIpiId
                .ToLookup(c => c.Id);

            var estoqueSql = new EstoqueQuery().SqlQuery();
            _estoques = await _firebirdContext.QueryManyAsync<Estoque>(estoqueSql.CommandText);
            // Each row gets its CEST through Cod_Cest and its IPI framing through EnqIpi_Id. A row
            // whose code matches nothing keeps null there.
            foreach (var estoque in _estoques)
            {
                estoque.Cest = cests[estoque.Cod_Cest].FirstOrDefault();
                estoque.EnqIpi = enquadramentosIpi[estoque.EnqIpi_Id].FirstOrDefault();
            }

            return _estoques;
        }

        public async Task<IEnumerable<ProdutoServico>> ObterListaDeProdutosServicos() 
            => await Task.FromResult<IEnumerable<ProdutoServico>>(_produtosServicos); 

        public async Task<IEnumerable<ProdutoServico>> ObterListaDeProdutosServicos(
            ILookup<string, TributacaoFederal> tributacoesFederais, 
            IEnumerable<TributacaoEstadual> tributacoesEstaduais,
            ILookup<string, UnidadeDeMedida> unidadesMedidas,
            ILookup<string, Grupos> grupos)
        {
            var serServicoSql = new SerServicoQuery().SqlQuery();
            var servicos = await _firebirdContext.QueryManyAsync<SerServicos>(serServicoSql.CommandText);
            var produtoServicoLista = new ProdutoServicoLista(tributacoesFederais, tributacoesEstaduais, unidadesMedidas, grupos);

            // Goes through ObterListaDeEstoques, so the stock cache is filled here if it was still
            // empty.
            produtoServicoLista.AdicionarProdutosEServicos(await ObterListaDeEstoques(), servicos);
            // ToList takes a snapshot of the merged items, so reads of the field do not
            // re-evaluate ProdutoServicoLista's output.
            _produtosServicos = produtoServicoLista.ProdutosServicos.ToList();

            return await Task.FromResult<IEnumerable<ProdutoServico>>(_produtosServicos);
        }
    }
}
