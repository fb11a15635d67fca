/*
 * Retrieves the product and service registrations from Firebird and sorts them by Id in memory
 * before returning them. The query and mapper are used the same way as in the other registration
 * services.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.ServiceG5.Services
{
    public class ProdutoEServicoService : IProdutoEServicoService
    {
        private readonly FirebirdContext _firebirdContext;




        public ProdutoEServicoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }


        public async Task<IEnumerable<ProdutoEServico>> ObterListaDeProdutosEServicos()
        {
            var resultado = await _firebirdContext.QueryAsync<ProdutoEServico>(
                CadastrosQuery.ProdutoEServico,
                new MapperProjectionProdutoEServico()
            );

            // OrderBy is deferred and stable, so the sort runs when the result is enumerated. Rows
            // with equal Id keep the order the context returned them in.
            return resultado.OrderBy(p => p.Id);
        }
    }
}
