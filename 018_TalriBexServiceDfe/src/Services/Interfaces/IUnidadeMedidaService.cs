/*
 * Declares one parameterless asynchronous contract whose task result is a sequence of
 * UnidadeMedida objects.
 */
namespace TalriBex.ServiceDfe.Services.Interfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using TalriBex.ServiceDfe.Objects.UnidadesMedidas;

    public interface IUnidadeMedidaService
    {
        Task<IEnumerable<UnidadeMedida>> ObterListaDeUnidadesDeMedida();
    }
}
