/*
 * Loads objects from Firebird together with their custom field values. The custom field names are
 * read first. Only when some exist is a second query built from them. Its rows, plus the caller's
 * fields for the objects module, feed the mapper of the main query.
 */
namespace TalriBex.ServiceAdmG4.Services
{
    using TalriBex.Dapper.Framework.Context.Firebird;
    using TalriBex.ServiceAdmG4.Mappers;
    using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
    using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
    using TalriBex.ServiceAdmG4.Queries.Movimentacoes;
    using TalriBex.ServiceAdmG4.Services.Interfaces;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public class ObjetoService : IObjetoService
    {
        private readonly FirebirdContext _firebirdContext;

        public ObjetoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<Objeto>> ObterListaDeObjetos(IEnumerable<CampoPersonalizado> campoPersonalizados)
        {
            var queryFieldsCamposPersonalizados = await _firebirdContext.QueryManyAsync<NomePersonalizado>(MovimentacaoQuery.ObjetoFieldsCamposPersonalizados);
            // A null or empty name list skips the second query and leaves an empty sequence, so
            // the mapper gets a non-null collection. Each row is cast with as, so a row that is
            // not a string-keyed dictionary becomes null instead of throwing.
            var queryInformacoesCamposPersonalizados = queryFieldsCamposPersonalizados != null && queryFieldsCamposPersonalizados.Any()
                ? (await _firebirdContext.QueryManyAsync<object>(MovimentacaoQuery.ObjetoInformacaoCamposPersonalizados(queryFieldsCamposPersonalizados))).Select(i => i as IDictionary<string, object>)
                : Enumerable.Empty<IDictionary<string, object>>();

            // Only fields whose Modulo is Objetos reach the mapper, and a null campoPersonalizados
            // throws from Where. Nothing is stored, so each call queries again.
            var objetos = await _firebirdContext.QueryAsync<Objeto>(MovimentacaoQuery.Objetos, new MapperProjectionObjeto(campoPersonalizados.Where(c => c.Modulo == Types.Modulo.Objetos), queryInformacoesCamposPersonalizados));
            return objetos;
        }
    }
}
