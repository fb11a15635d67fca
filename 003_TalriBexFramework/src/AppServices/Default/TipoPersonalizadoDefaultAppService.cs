/*
 * Implements ITipoPersonalizadoAppService without touching any store:
 * ObterListaDeTiposPersonalizados hands back a completed task whose result is an empty
 * TipoPersonalizadoConversao sequence, so the caller sees zero entries and no null.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.CamposPersonalizados;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Default
{
    public class TipoPersonalizadoDefaultAppService : ITipoPersonalizadoAppService
    {
        public Task<IEnumerable<TipoPersonalizadoConversao>> ObterListaDeTiposPersonalizados()
        {
            return Task.FromResult(Enumerable.Empty<TipoPersonalizadoConversao>());
        }
    }
}
