/*
 * Retrieves the brand (marca) registrations from Firebird. It pairs CadastrosQuery.Marca with its
 * mapper projection on the injected context.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Objects.Marcas;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using TalriBex.ServiceG5.Mappers;

namespace TalriBex.ServiceG5.Services
{
    public class MarcaService : IMarcaService
    {
        private readonly FirebirdContext _firebirdContext;


        public MarcaService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }


        public async Task<IEnumerable<Marca>> ObterListaMarcas()
        {
            // There is no post-processing step. The mapped sequence from the context is handed
            // straight back to the caller.
            var resultado = await _firebirdContext.QueryAsync<Marca>(
                CadastrosQuery.Marca,
                new MapperProjectionMarca()
            );

            return resultado;
        }
    }
}
