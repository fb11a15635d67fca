/*
 * Lists printer records from Firebird using CadastrosQuery.Impressora.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.Impressoras;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class ImpressoraService : IImpressoraService
    {
        private readonly FirebirdContext _firebirdContext;

        public ImpressoraService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// The injected context runs the query and MapperProjectionImpressora maps each row to an
        /// Impressora; the method returns the awaited sequence as is and keeps nothing between
        /// calls.
        /// </summary>
        public async Task<IEnumerable<Impressora>> ObterListaDeImpressoras()
        {
            return await _firebirdContext.QueryAsync(CadastrosQuery.Impressora, new MapperProjectionImpressora());
        }
    }
}
