/*
 * Lists state tax classifications by running the TributacaoEstadual builder through the Firebird
 * context with MapperProjectionTributacaoEstadual. Unlike the other services shown, it passes the
 * extra argument "Codigo" to QueryAsync. Nothing is cached between calls.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceAdmG4.Mappers;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Queries;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services
{
    public class TributacaoEstadualService : ITributacaoEstadualService
    {
        private readonly FirebirdContext _firebirdContext;

        public TributacaoEstadualService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<ClFiscal>> ObterListaDeTributacoesEstaduais()
            => await _firebirdContext.QueryAsync<ClFiscal>(CadastrosQuery.TributacaoEstadual, new MapperProjectionTributacaoEstadual(), "Codigo");
    }
}
