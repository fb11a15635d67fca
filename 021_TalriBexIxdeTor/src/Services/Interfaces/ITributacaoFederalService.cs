/*
 * Declares two async overloads that return TributacaoFederal records: one takes no input, the
 * other takes a given sequence of Estoque records.
 */
using TalriBex.IxdeTor.Objects;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.IxdeTor.Services.Interfaces
{
    public interface ITributacaoFederalService
    {
        Task<IEnumerable<TributacaoFederal>> ObterListaDeTributacoesFederais();
        Task<IEnumerable<TributacaoFederal>> ObterListaDeTributacoesFederais(IEnumerable<Estoque> estoques);
    }
}
