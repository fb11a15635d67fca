/*
 * Builds TributacaoEstadual entries from Icm rows read from Firebird, combined with the Estoque
 * sequence the caller passes. The resulting TributacaoEstadualLista is kept for reuse. The
 * parameterless overload only reads that kept list, so the overload taking estoques must have run
 * first on the same instance.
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
    public class TributacaoEstadualService : ITributacaoEstadualService
    {
        private readonly FirebirdContext _firebirdContext;
        private TributacaoEstadualLista _tributacaoEstadualLista;

        public TributacaoEstadualService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<TributacaoEstadual>> ObterListaDeTributacoesEstaduais()
        {
            return await Task.FromResult(_tributacaoEstadualLista.TributacoesEstaduais);
        }

        public async Task<IEnumerable<TributacaoEstadual>> ObterListaDeTributacoesEstaduais(IEnumerable<Estoque> estoques)
        {
            // Once a non-empty list exists, later estoques arguments are ignored. An empty result
            // does not count as cached, so the next call runs a fresh Icm query and rebuilds the
            // list.
            if (_tributacaoEstadualLista.IsNotNull() && _tributacaoEstadualLista.TributacoesEstaduais.Any())
                return _tributacaoEstadualLista.TributacoesEstaduais;

            var icms = await _firebirdContext.QueryManyAsync<Icm>(new IcmQuery().SqlQuery().CommandText);

            _tributacaoEstadualLista = new TributacaoEstadualLista(icms, estoques);

            return _tributacaoEstadualLista.TributacoesEstaduais;
        }
    }
}
