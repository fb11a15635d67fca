/*
 * Retrieves the objeto records from Firebird. It runs MovimentacaoQuery.Objeto through the
 * injected context with the objeto mapper projection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Objects.Objetos;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.ServiceG5.Services
{
    public class ObjetoService : IObjetoService
    {
        private readonly FirebirdContext _firebirdContext;


        public ObjetoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }


        public async Task<IEnumerable<Objeto>> ObterListaDeObjetos()
        {
            // The query lives in MovimentacaoQuery, not CadastrosQuery, and its mapped result is
            // returned without further processing.
            var resultado = await _firebirdContext.QueryAsync<Objeto>(
                MovimentacaoQuery.Objeto,
                new MapperProjectionObjeto()
            );

            return resultado;
        }
    }
}
