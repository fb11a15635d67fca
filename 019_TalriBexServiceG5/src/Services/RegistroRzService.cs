/*
 * Builds one combined list of RegistroR records from three Firebird queries that run one after
 * another. R01 rows are read first and passed to the R02 mapper, R03 rows are read on their own,
 * and only the R02 and R03 rows end up in the result.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.RegistrosRz;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class RegistroRzService : IRegistroRzService
    {
        private readonly FirebirdContext _firebirdContext;
        public RegistroRzService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<RegistroR>> ObterListaRegistrosRz()
        {
            var registrosRz = new List<RegistroR>();
            var registrosR01 = await _firebirdContext.QueryAsync<Objects.RegistrosRz.RegistroR01>(MovimentacaoQuery.RegistroR01, new MapperProjectionRegistroR01());
            // The R01 query must have finished before this line because its rows go into the R02
            // mapper. R01 rows are never added to the returned list themselves.
            var registrosR02 = await _firebirdContext.QueryAsync<Objects.RegistrosRz.RegistroR02>(MovimentacaoQuery.RegistroR02, new MapperProjectionRegistroR02(registrosR01));
            var registrosR03 = await _firebirdContext.QueryAsync<Objects.RegistrosRz.RegistroR03>(MovimentacaoQuery.RegistroR03, new MapperProjectionRegistroR03());

            // R02 rows come first, then R03 rows. An empty query result simply adds nothing.
            registrosRz.AddRange(registrosR02);
            registrosRz.AddRange(registrosR03);

            return registrosRz;
        }
    }
}
