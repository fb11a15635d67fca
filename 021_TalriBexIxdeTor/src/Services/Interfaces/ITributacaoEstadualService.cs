/*
 * Declares two async overloads that return TributacaoEstadual records: one takes no input, the
 * other takes a given sequence of Estoque records.
 */
using TalriBex.IxdeTor.Objects;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.IxdeTor.Services.Interfaces
{
    public interface ITributacaoEstadualService
    {
        Task<IEnumerable<TributacaoEstadual>> ObterListaDeTributacoesEstaduais();
        Task<IEnumerable<TributacaoEstadual>> ObterListaDeTributacoesEstaduais(IEnumerable<Estoque> estoques);
    }
}
