/*
 * Reads the movement sequence table with the raw SQL string from
 * MovimentacaoQuery.SequenciaMovimentacao. It uses QueryManyAsync instead of a SqlSelect with a
 * mapper. Results are not cached, so every call goes back to the database.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using TalriBex.ServiceAdmG4.Queries.Movimentacoes;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services
{
    public class SequenciaMovimentacaoService : ISequenciaMovimentacaoService
    {
        private readonly FirebirdContext _firebirdContext;

        public SequenciaMovimentacaoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<ModNotas>> ObterListaDeSequenciasMovimentacoes()
            => await _firebirdContext.QueryManyAsync<ModNotas>(MovimentacaoQuery.SequenciaMovimentacao);
    }
}
