/*
 * Reads the emitente record from Firebird by running the SQL text from EmitenteQuery through the
 * injected context and returning it as one Tb_Emitente.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using TalriBex.ServiceNordetra.Queries;
using TalriBex.ServiceNordetra.Services.Interfaces;
using System.Threading.Tasks;

namespace TalriBex.ServiceNordetra.Services
{
    public class EmitenteService : IEmitenteService
    {
        private readonly FirebirdContext _firebirdContext;

        public EmitenteService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// A new query object is built on each call and nothing is cached, so every call goes to
        /// the database.
        /// </summary>
        public async Task<Tb_Emitente> ObterEmitente()
        {
            var sqlEmitente = new EmitenteQuery().SqlQuery().CommandText;
            var emitente = await _firebirdContext.QueryAsync<Tb_Emitente>(sqlEmitente);

            return emitente;
        }
    }
}
