/*
 * Contract for a service that asynchronously returns the Comissao list.
 */
namespace TalriBex.ServiceG5.Services.Interfaces
{
    using TalriBex.ServiceG5.Objects.Comissoes;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IComissaoService
    {
        Task<IEnumerable<Comissao>> ObterListaDeComissoes();
    }
}
