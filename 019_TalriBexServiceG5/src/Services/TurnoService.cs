/*
 * Loads work shifts from Firebird with one query and a projection mapper, and returns them as
 * Turno objects.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class TurnoService : ITurnoService
    {
        private readonly FirebirdContext _firebirdContext;

        public TurnoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Unlike the registration services, this one takes its SQL from TurnoQuery. A new mapper
        /// is created on each call.
        /// </summary>
        public async Task<IEnumerable<Objects.Turnos.Turno>> ObterListaDeTurnos()
        {
            return await _firebirdContext.QueryAsync<Objects.Turnos.Turno>(TurnoQuery.Turno, new MapperProjectionTurno());
        }
    }
}
