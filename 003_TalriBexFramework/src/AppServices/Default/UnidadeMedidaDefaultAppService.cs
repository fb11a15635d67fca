/*
 * Implements IUnidadeMedidaAppService by returning a completed task whose result is null, not an
 * empty list object.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Default
{
    public class UnidadeMedidaDefaultAppService : IUnidadeMedidaAppService
    {
        public Task<UnidadeMedidaListaConversao> ObterListaDeUnidadesDeMedida()
        {
            // The cast fixes the generic type for Task.FromResult; callers must handle the null
            // value.
            return Task.FromResult((UnidadeMedidaListaConversao)null);
        }
    }
}
