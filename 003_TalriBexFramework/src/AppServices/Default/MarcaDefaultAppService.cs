/*
 * Implements IMarcaAppService by handing back an empty MarcaConversao sequence wrapped in a
 * completed task, so every call yields zero items immediately.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Marcas;

namespace TalriBex.Framework.AppServices.Default
{
    public class MarcaDefaultAppService : IMarcaAppService
    {
        public Task<IEnumerable<MarcaConversao>> ObterListaMarcas()
        {
            return Task.FromResult(Enumerable.Empty<MarcaConversao>());
        }
    }
}
