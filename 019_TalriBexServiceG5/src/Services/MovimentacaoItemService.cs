/*
 * Loads movement items for a range of movement ids. The two bounds are built into the SQL by
 * MovimentacaoQuery.MovimentacaoItem, and the rows are mapped into MovimentacaoItem objects.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.ServiceG5.Services
{
    public class MovimentacaoItemService : IMovimentacaoItemService
    {
        private readonly FirebirdContext _firebirdContext;


        public MovimentacaoItemService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }


        public async Task<IEnumerable<MovimentacaoItem>> ObterListaDeItensMovimentacoes(int idInicial, int idFinal)
        {
            // The bounds are forwarded without checks, so an inverted or empty range is left to
            // whatever SQL the query builder produces. This method does not decide whether the
            // bounds are inclusive.
            var resultado = await _firebirdContext.QueryAsync<MovimentacaoItem>(
                MovimentacaoQuery.MovimentacaoItem(idInicial, idFinal),
                new MapperProjectionMovimentacaoItem()
            );

            return resultado;
        }
    }
}
