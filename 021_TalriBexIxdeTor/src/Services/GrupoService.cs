/*
 * Loads Grupo rows once and keeps only those with a non-empty Nome. The filtered list is
 * materialized and cached in _grupos for later calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Cadastros;
using TalriBex.IxdeTor.Services.Interfaces;

namespace TalriBex.IxdeTor.Services
{
    public class GrupoService : IGrupoService
    {
        private readonly FirebirdContext _firebirdContext;
        private IEnumerable<Grupo> _grupos;

        public GrupoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<Grupo>> ObterListaDeGrupos()
        {
            // _grupos starts null, so null is what marks the data as not loaded. An empty filtered
            // list therefore still counts as loaded and is returned without a new query, unlike
            // the check in EstoqueService.
            if (_grupos.IsNotNull())
                return _grupos;

            var grupos = await _firebirdContext.QueryManyAsync<Grupo>(new GrupoQuery().SqlQuery().CommandText);

            _grupos = grupos.Where(g => g.Nome.IsNotNullOrEmpty()).ToList();
            return _grupos;
        }
    }
}
