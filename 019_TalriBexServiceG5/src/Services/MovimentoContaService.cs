/*
 * Loads the account movement records from Firebird. It uses the FinanceirosQuery.ContaMovimentacao
 * text and the matching mapper projection on the shared context.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Objects.ContaMovimentacoes;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.ServiceG5.Services
{
    public class MovimentoContaService : IMovimentoContaService
    {
        private readonly FirebirdContext _firebirdContext;


        public MovimentoContaService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }


        public async Task<IEnumerable<ContaMovimentacao>> ObterListaDeMovimentosContas()
        {
            // No arguments reach the SQL, so the whole set the query defines comes back. It is not
            // filtered or sorted in this method.
            var resultado = await _firebirdContext.QueryAsync<ContaMovimentacao>(
                FinanceirosQuery.ContaMovimentacao,
                new MapperProjectionContaMovimentacao()
            );

            return resultado;
        }
    }
}
