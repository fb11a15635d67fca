/*
 * Loads conversion factors from Firebird using CadastrosQuery.FatorConversao and
 * MapperProjectionFatorConversao.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.FatoresConversao;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class FatorConversaoService : IFatorConversaoService
    {
        private readonly FirebirdContext _firebirdContext;

        public FatorConversaoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }
        /// <summary>
        /// Every call queries the database again through the injected context and returns the full
        /// mapped sequence; no argument narrows the result.
        /// </summary>
        public async Task<IEnumerable<FatorConversao>> ObterListaDeFatoresConversao()
        {
            return await _firebirdContext.QueryAsync(CadastrosQuery.FatorConversao, new MapperProjectionFatorConversao());
        }
    }
}
