/*
 * Contract for asynchronously fetching the list of price tables as TabelaPreco records.
 */
using TalriBex.ServiceG5.Objects.TabelasPreco;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface ITabelaPrecoService
    {
        Task<IEnumerable<TabelaPreco>> ObterListaTabelasPreco();
    }
}
