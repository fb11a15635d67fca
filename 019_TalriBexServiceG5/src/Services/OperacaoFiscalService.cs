/*
 * Loads CFOP fiscal operation codes from Firebird. It uses CadastrosQuery.Cfop and a mapper taken
 * from the Base.TributacoesEstaduais mapper namespace, not the general Mappers namespace.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers.Base.TributacoesEstaduais;
using TalriBex.ServiceG5.Objects.Cfops;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.ServiceG5.Services
{
    public class OperacaoFiscalService : IOperacaoFiscalService
    {
        private readonly FirebirdContext _firebirdContext;


        public OperacaoFiscalService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }


        public async Task<IEnumerable<Cfop>> ObterListaDeOperacoesFiscais()
        {
            // The Cfop sequence from the context is returned as it is. No filtering or ordering
            // happens here.
            var resultado = await _firebirdContext.QueryAsync<Cfop>(
                CadastrosQuery.Cfop,
                new MapperProjectionCfop()
            );

            return resultado;
        }
    }
}
