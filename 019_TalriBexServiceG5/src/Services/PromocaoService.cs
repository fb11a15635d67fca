/*
 * Reads promotion records from the Firebird database by handing a predefined query and a
 * projection mapper to the injected context, and returns the mapped rows as Promocao objects.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Dapper.Framework.Context.SqlServer;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class PromocaoService : IPromocaoService
    {
        private readonly FirebirdContext _firebirdContext;

        public PromocaoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Runs CadastrosQuery.Promocao through the context. A new MapperProjectionPromocao is
        /// created on each call, so no mapper state carries over between calls.
        /// </summary>
        public async Task<IEnumerable<Objects.Promocoes.Promocao>> ObterListaDeGrupos()
        {
            return await _firebirdContext.QueryAsync<

                Objects.Promocoes.Promocao

            >(CadastrosQuery.Promocao, new MapperProjectionPromocao());
        }
    }
}
