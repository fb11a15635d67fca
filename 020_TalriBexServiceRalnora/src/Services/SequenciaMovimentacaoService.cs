/*
 * Reads the current sequence number for modelo 55 (NFE) and modelo 65 (NFCE) as strings. It
 * returns one Numeracao per model whose value came back non-empty, always with series "001". The
 * two queries run one after the other on the same context.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;
using TalriBex.ServiceRalnora.Queries;
using TalriBex.ServiceRalnora.Services.Interfaces;

namespace TalriBex.ServiceRalnora.Services
{
    public class SequenciaMovimentacaoService : ISequenciaMovimentacaoService
    {
        private readonly FirebirdContext _firebirdContext;

        public SequenciaMovimentacaoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<Numeracao>> ObterListaDeSequenciasMovimentacoes()
        {
            // NFE
            var sequenciaNfeQuery = new SequenciaMovimentacaoQuery().SqlQuery("55");
            // Reads a single string value, not a set of rows, and converts it to an int only after
            // the emptiness check below.
            var numeracaoNfe = await _firebirdContext.QueryAsync<string>(sequenciaNfeQuery);

            // NFCE
            var sequenciaNfceQuery = new SequenciaMovimentacaoQuery().SqlQuery("65");
            var numeracaoNfce = await _firebirdContext.QueryAsync<string>(sequenciaNfceQuery);

            var numeracoes = new List<Numeracao>();

            // A model whose query gave null or an empty string is left out. If only modelo 65 has
            // a value, the returned list holds one entry.
            if (numeracaoNfe.IsNotNullOrEmpty())
                numeracoes.Add(new Numeracao("55", "001", numeracaoNfe.ToInt()));

            if (numeracaoNfce.IsNotNullOrEmpty())
                numeracoes.Add(new Numeracao("65", "001", numeracaoNfce.ToInt()));

            return numeracoes;
        }
    }
}
