/*
 * Contract for a service that asynchronously returns the list of Conta records.
 */
namespace TalriBex.ServiceG5.Services.Interfaces
{
    using TalriBex.ServiceG5.Objects.Contas;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IContaService
    {
        Task<IEnumerable<Conta>> ObterListaDeContas();
    }
}
