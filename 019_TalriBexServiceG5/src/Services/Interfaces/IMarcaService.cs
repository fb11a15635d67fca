/*
 * Contract for asynchronously fetching the list of brands as Marca records.
 */
using TalriBex.ServiceG5.Objects.Marcas;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IMarcaService
    {
        Task<IEnumerable<Marca>> ObterListaMarcas();
    }
}
