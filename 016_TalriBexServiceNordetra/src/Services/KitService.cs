/*
 * Builds kits from Firebird in three queries: identifiers, then kit items whose mapper receives
 * identifiers keyed by Id_Identificador, then kits whose mapper receives the items keyed by
 * Id_Kit.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceNordetra.Mappers;
using TalriBex.ServiceNordetra.Objects.Estoques;
using TalriBex.ServiceNordetra.Queries;
using TalriBex.ServiceNordetra.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.ServiceNordetra.Services
{
    public class KitService : IKitService
    {
        private readonly FirebirdContext _firebirdContext;

        public KitService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<Tb_Est_Kit>> ObterListaKits()
        {
            // Nothing is cached in this class, so identifiers are reloaded and all three queries
            // run again on each call.
            var sqlEstoqueIdentificador = new EstoqueIdentificadorQuery().SqlQuery().CommandText;
            var indentificadores = await _firebirdContext.QueryManyAsync<Tb_Est_Identificador>(sqlEstoqueIdentificador);

            var sqlKitItem = new KitItemQuery().SqlQuery();
            var kitItens = await _firebirdContext.QueryAsync<Tb_Est_Kit_Item>(sqlKitItem, new MapperProjectionKitItem(indentificadores.ToLookup(i => i.Id_Identificador)));

            var sqlKit = new KitQuery().SqlQuery();
            var kits = await _firebirdContext.QueryAsync<Tb_Est_Kit>(sqlKit, new MapperProjectionKit(kitItens.ToLookup(k => k.Id_Kit)));

            return kits;
        }
    }
}
