/*
 * Contract for asynchronously fetching the list of custom types as CampoPersonalizado records.
 */
using TalriBex.ServiceG5.Objects.CamposPersonalizados;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface ITipoPersonalizadoService
    {
        Task<IEnumerable<CampoPersonalizado>> ObterListaTiposPersonalizados();
    }
}
