/*
 * Reads the list of unused (inutilizada) NF-e movements from Firebird. The injected context runs
 * one fixed MovimentacaoQuery text and maps each row through the inutilization projection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.ServiceG5.Services
{
    public class InutilizacaoService : IInutilizacaoService
    {
        private readonly FirebirdContext _firebirdContext;


        public InutilizacaoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }


        public async Task<IEnumerable<MovimentacaoNfeInutilizada>> ObterListaInutilizacoes()
        {
            // The SQL takes no parameters, so every call runs the same query. The caller gets
            // exactly what the context returned.
            var listaInutilizacoes = await _firebirdContext.QueryAsync<MovimentacaoNfeInutilizada>(
                MovimentacaoQuery.MovimentacaoNfeInutilizada,
                new MapperProjectionInutilizacao()
            );

            return listaInutilizacoes;
        }
    }
}
