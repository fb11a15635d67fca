/*
 * Loads the price-calculation index records from the Firebird database. The injected context is
 * given one SQL text and one mapper projection, and the mapped rows are returned unchanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Objects.IndicesCalculoPrecoDeVenda;
using TalriBex.ServiceG5.Queries.Cadastros;
using TalriBex.ServiceG5.Services.Interfaces;
using TalriBex.ServiceG5.Mappers;

namespace TalriBex.ServiceG5.Services
{
    public class IndiceCalculoPrecoDeVendaService : IIndiceCalculoPrecoDeVendaService
    {
        private readonly FirebirdContext _firebirdContext;


        public IndiceCalculoPrecoDeVendaService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }


        public async Task<IEnumerable<IndiceCalculoPrecoDeVenda>> ObterListaDeIndicesDeCalculoPrecoDeVenda()
        {
            // Unlike the sibling services, the SQL comes from calling SqlQuery() on a new query
            // object, not from a static member. This method adds no filtering or ordering.
            var resultado = await _firebirdContext.QueryAsync<IndiceCalculoPrecoDeVenda>(
                new IndiceCalculoPrecoVendaQuery().SqlQuery(),
                new MapperProjectionIndiceCalculoPrecoDeVenda()
            );

            return resultado;
        }
    }
}
