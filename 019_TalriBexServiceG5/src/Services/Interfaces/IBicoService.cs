/*
 * Contract for asynchronously fetching the list of Bico records.
 */
namespace TalriBex.ServiceG5.Services.Interfaces
{
    using TalriBex.ServiceG5.Objects.Bicos;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IBicoService
    {
        Task<IEnumerable<Bico>> ObterListaDeBicos();
    }
}
