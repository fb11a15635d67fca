/*
 * Loads stock groups from Firebird on the first request and returns the cached, filtered list
 * afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
using TalriBex.ServicesNorronor.Queries.ProdutosServicos;
using TalriBex.ServicesNorronor.Services.Interfaces;

namespace TalriBex.ServicesNorronor.Services
{
    public class GrupoService : IGrupoService
    {
        private readonly FirebirdContext _firebirdContext;
        private IEnumerable<TGrupoEstoque> _grupos;
        public GrupoService(FirebirdContext firebirdContext) => _firebirdContext = firebirdContext;

        public async Task<IEnumerable<TGrupoEstoque>> ObterListaDeGrupos()
        {
            // Null until the first load; after that, even an empty list counts as loaded and is
            // returned without querying.
            if (_grupos.IsNotNull())
                return _grupos;

            var unidadeMedida = await _firebirdContext.QueryManyAsync<TGrupoEstoque>(new GrupoQuery().SqlQuery().CommandText);
            // Only groups whose Grupo is neither null nor empty are kept.
            _grupos = unidadeMedida.Where(g => g.Grupo.IsNotNullOrEmpty()).ToList();

            return _grupos;
        }
    }
}
