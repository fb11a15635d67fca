/*
 * Contract for asynchronously fetching the list of objects as Objeto records.
 */
using TalriBex.ServiceG5.Objects.Objetos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IObjetoService
    {
        Task<IEnumerable<Objeto>> ObterListaDeObjetos();
    }
}
