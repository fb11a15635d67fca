/*
 * Asynchronous contract that loads the list of sectors.
 */
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface ISetorService
    {
        Task<IEnumerable<Setores>> ObterListaDeSetores();
    }
}
