/*
 * Provides the label configurations stored in Firebird, queried with EtiquetaQuery.Etiqueta.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.Etiquetas;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.ServiceG5.Services
{
    public class EtiquetaConfiguracaoService : IEtiquetaConfiguracaoService
    {
        private readonly FirebirdContext _firebirdContext;

        public EtiquetaConfiguracaoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// The readonly context set in the constructor runs the query; MapperProjectionEtiqueta
        /// turns each row into an Etiqueta and the whole sequence is returned.
        /// </summary>
        public async Task<IEnumerable<Etiqueta>> ObterListaEtiquetas()
        {
            return await _firebirdContext.QueryAsync(EtiquetaQuery.Etiqueta, new MapperProjectionEtiqueta());
        }
    }
}
