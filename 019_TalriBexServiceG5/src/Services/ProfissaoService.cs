/*
 * Loads the profession (profissao) registrations from Firebird. It runs CadastrosQuery.Profissao
 * through the shared context with the profession mapper projection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Objects.Profissoes;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.ServiceG5.Services
{
    public class ProfissaoService : IProfissaoService
    {
        private readonly FirebirdContext _firebirdContext;


        public ProfissaoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }


        public async Task<IEnumerable<Profissao>> ObterListaDeProfissoes()
        {
            // No arguments, filtering or ordering are applied. The mapped rows are handed back
            // exactly as the context produced them.
            var resultado = await _firebirdContext.QueryAsync<Profissao>(
                CadastrosQuery.Profissao,
                new MapperProjectionProfissao()
            );

            return resultado;
        }
    }
}
