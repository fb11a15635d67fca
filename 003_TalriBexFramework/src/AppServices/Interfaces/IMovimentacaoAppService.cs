/*
 * Declares three asynchronous calls over MovimentacaoConversao: one returns an int from
 * ObterMaiorIdMovimentacaoDaBase, and two return lists for an idInicial/idFinal pair, one without
 * references and one with them.
 */
using TalriBex.Framework.Models.Movimentacoes.Base;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IMovimentacaoAppService
    {
        Task<int> ObterMaiorIdMovimentacaoDaBase();
        /// <summary>
        /// Both list methods take the same int bounds, and this interface does not say whether
        /// those bounds are inclusive.
        /// </summary>
        Task<IEnumerable<MovimentacaoConversao>> ObterListaDeMovimentacoesSemReferencias(int idInicial, int idFinal);
        Task<IEnumerable<MovimentacaoConversao>> ObterListaDeMovimentacoesComReferencias(int idInicial, int idFinal);
    }
}
