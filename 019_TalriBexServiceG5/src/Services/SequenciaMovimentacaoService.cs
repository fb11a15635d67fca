/*
 * Retrieves the numbering sequences of stock movements from Firebird. It runs one movement query
 * through the shared context and maps each row to a MovimentacaoNumeracao.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Dapper.Framework.Context.SqlServer;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class SequenciaMovimentacaoService : ISequenciaMovimentacaoService
    {
        private readonly FirebirdContext _firebirdContext;

        public SequenciaMovimentacaoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// The query comes from MovimentacaoQuery rather than CadastrosQuery. A new
        /// MapperProjectionMovimentacaoNumeracao is built for every call, and the context's result
        /// is returned as it arrives.
        /// </summary>
        public async Task<IEnumerable<MovimentacaoNumeracao>> ObterListaDeSequenciasMovimentacoes()
        {
            return await _firebirdContext.QueryAsync<

                MovimentacaoNumeracao
            >(MovimentacaoQuery.MovimentacaoNumeracao, new MapperProjectionMovimentacaoNumeracao());
        }
    }
}
