/*
 * Reads the issuer record from Firebird and returns a single Emitente rather than a list.
 */
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.ServiceG5.Services
{
    public class EmitenteService : IEmitenteService
    {
        private readonly FirebirdContext _firebirdContext;

        public EmitenteService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }
        /// <summary>
        /// Runs CadastrosQuery.Emitente, then FirstOrDefault keeps only the first mapped row; when
        /// there are no rows the result is the default value of Emitente, and any extra rows are
        /// dropped.
        /// </summary>
        public async Task<Emitente> ObterEmitente()
        {
            return (await _firebirdContext.QueryAsync(CadastrosQuery.Emitente, new MapperProjectionEmitente())).FirstOrDefault();
        }
    }
}
