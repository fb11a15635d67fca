/*
 * Implements IMovimentacaoAppService with fixed results: the highest id is reported as 0 and both
 * range queries return an empty sequence whatever idInicial and idFinal are.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Movimentacoes.Base;

namespace TalriBex.Framework.AppServices.Default
{
    public class MovimentacaoDefaultAppService : IMovimentacaoAppService
    {
        public Task<int> ObterMaiorIdMovimentacaoDaBase()
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// The bounds are not inspected, so reversed or negative ranges still yield an empty
        /// sequence rather than an error.
        /// </summary>
        public Task<IEnumerable<MovimentacaoConversao>> ObterListaDeMovimentacoesSemReferencias(int idInicial, int idFinal)
        {
            return Task.FromResult(Enumerable.Empty<MovimentacaoConversao>());
        }

        public Task<IEnumerable<MovimentacaoConversao>> ObterListaDeMovimentacoesComReferencias(int idInicial, int idFinal)
        {
            return Task.FromResult(Enumerable.Empty<MovimentacaoConversao>());
        }
    }
}
