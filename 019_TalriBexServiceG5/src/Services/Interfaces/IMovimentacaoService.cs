/*
 * Contract for reading movements: the highest movement id in the database, and lists for an id
 * range with or without references. Both list calls also take an int-keyed lookup of
 * MovimentacaoItem, such as one grouped from IMovimentacaoItemService's result for the same range.
 */
using TalriBex.ServiceG5.Objects.Movimentacoes;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IMovimentacaoService
    {
        Task<int> ObterMaiorIdMovimentacaoDaBase();
        Task<IEnumerable<Movimentacao>> ObterListaDeMovimentacoesSemReferencias(int idInicial, int idFinal, ILookup<int, MovimentacaoItem> itensMovimentacoes);
        Task<IEnumerable<Movimentacao>> ObterListaDeMovimentacoesComReferencias(int idInicial, int idFinal, ILookup<int, MovimentacaoItem> itensMovimentacoes);
    }
}
