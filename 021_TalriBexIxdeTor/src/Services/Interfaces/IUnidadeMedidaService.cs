/*
 * Declares one parameterless async call that returns a sequence of Medida records.
 */
using TalriBex.IxdeTor.Objects;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.IxdeTor.Services.Interfaces
{
    public interface IUnidadeMedidaService
    {
        Task<IEnumerable<Medida>> ObterListaDeUnidadesMedidas();
    }
}
