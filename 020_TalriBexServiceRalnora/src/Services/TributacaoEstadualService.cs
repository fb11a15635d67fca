/*
 * Builds state-tax records by combining TriIcms rows with the stock items passed in, and keeps the
 * last set it built in the instance. The overload that takes estoques always queries again and
 * replaces the stored set. The parameterless overload only returns what is stored, so it yields an
 * empty sequence until the other overload has run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Queries;
using TalriBex.ServiceRalnora.Services.Interfaces;

namespace TalriBex.ServiceRalnora.Services
{
    public class TributacaoEstadualService : ITributacaoEstadualService
    {
        private readonly FirebirdContext _firebirdContext;

        private IEnumerable<TributacaoEstadual> _tributacoesEstaduais = Enumerable.Empty<TributacaoEstadual>();

        public TributacaoEstadualService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<TributacaoEstadual>> ObterListaDeTributacoesEstaduais()
        {
            // Does not query. It only wraps the stored set.
            return await Task.FromResult(_tributacoesEstaduais);
        }

        public async Task<IEnumerable<TributacaoEstadual>> ObterListaDeTributacoesEstaduais(IEnumerable<Estoque> estoques)
        {
            var sql = new TriIcmsQuery().SqlQuery().CommandText;
            var triIcms = await _firebirdContext.QueryManyAsync<TriIcms>(sql);

            var tributacaoEstadualLista = new TributacaoEstadualLista(triIcms, estoques);

            _tributacoesEstaduais = tributacaoEstadualLista.TributacoesEstaduais;

            return _tributacoesEstaduais;
        }
    }
}
