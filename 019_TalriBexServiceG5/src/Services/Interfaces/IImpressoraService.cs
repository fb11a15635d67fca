/*
 * Contract for asynchronously fetching the list of printers as Impressora records.
 */
using TalriBex.ServiceG5.Objects.Impressoras;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IImpressoraService
    {
        Task<IEnumerable<Impressora>> ObterListaDeImpressoras();
    }
}
