/*
 * Contract for asynchronously fetching the list of configured labels as Etiqueta records.
 */
using TalriBex.ServiceG5.Objects.Etiquetas;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IEtiquetaConfiguracaoService
    {
        Task<IEnumerable<Etiqueta>> ObterListaEtiquetas();
    }
}
