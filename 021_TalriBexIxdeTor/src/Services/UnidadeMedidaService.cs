/*
 * Reads every Medida row from Firebird on the first call and returns the same sequence afterwards.
 * Unlike the group and stock services, it applies no filter to the rows.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Cadastros;
using TalriBex.IxdeTor.Services.Interfaces;

namespace TalriBex.IxdeTor.Services
{
    public class UnidadeMedidaService : IUnidadeMedidaService
    {
        private readonly FirebirdContext _firebirdContext;
        private IEnumerable<Medida> _medidas;

        public UnidadeMedidaService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<Medida>> ObterListaDeUnidadesMedidas()
        {
            if (_medidas.IsNotNull())
                return _medidas;

            // The query result is stored exactly as returned, without ToList, so what is cached is
            // the object QueryManyAsync produced.
            _medidas = await _firebirdContext.QueryManyAsync<Medida>(new MedidaQuery().SqlQuery().CommandText);
            return _medidas;
        }
    }
}
