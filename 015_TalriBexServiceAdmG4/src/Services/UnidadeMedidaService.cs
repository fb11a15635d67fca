/*
 * Loads units of measure once per service instance and keeps them in a field. On that first load
 * it numbers each unit with a sequential Id and trims Nome and Und in place. Later calls return
 * the same cached objects without querying again.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Mappers;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Queries;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services
{
    public class UnidadeMedidaService : IUnidadeMedidaService
    {
        private readonly FirebirdContext _firebirdContext;
        /// <summary>
        /// This field is null until the first call, and then holds the numbered, trimmed units.
        /// </summary>
        private IEnumerable<Unidades> _unidadesMedidas;

        public UnidadeMedidaService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<Unidades>> ObterListaDeUnidadesMedidas()
        {
            if (_unidadesMedidas.IsNotNull())
                return _unidadesMedidas;

            _unidadesMedidas = await _firebirdContext.QueryAsync<Unidades>(CadastrosQuery.UnidadeMedida, new MapperProjectionUnidadeMedida());

            // Ids follow the order the query returns rows, starting at 1. Three units get Ids 1, 2
            // and 3.
            var idUnidade = 0;

            foreach (var unidade in _unidadesMedidas)
            {
                unidade.Id = ++idUnidade;
                // Assumes Nome and Und are non-null, since Trim is called on them directly.
                unidade.Nome = unidade.Nome.Trim();
                unidade.Und = unidade.Und.Trim();
            }

            return _unidadesMedidas;
        }
    }
}
