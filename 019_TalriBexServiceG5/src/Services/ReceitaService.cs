/*
 * Loads medicine outflow records for prescriptions from Firebird with one query and one projection
 * mapper, and returns them as SaidaMedicamentoConsumidor objects.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.Sngpc;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class ReceitaService : IReceitaService
    {
        private readonly FirebirdContext _firebirdContext;

        public ReceitaService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Executes MovimentacaoQuery.Receita with a fresh MapperProjectionReceita on each call and
        /// returns the context's awaited result unchanged.
        /// </summary>
        public async Task<IEnumerable<SaidaMedicamentoConsumidor>> ObterListaReceitas()
        {
            return await _firebirdContext.QueryAsync<SaidaMedicamentoConsumidor>(
                MovimentacaoQuery.Receita,
                new MapperProjectionReceita());
        }
    }
}
