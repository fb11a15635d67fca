/*
 * Implements IEtiquetaConfiguracaoAppService by returning an empty EtiquetaConfiguracaoConversao
 * sequence in a completed task, so awaiting code continues immediately and finds no entries to
 * enumerate or convert.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Etiquetas;

namespace TalriBex.Framework.AppServices.Default
{
    public class EtiquetaConfiguracaoDefaultAppService : IEtiquetaConfiguracaoAppService
    {
        public Task<IEnumerable<EtiquetaConfiguracaoConversao>> ObterListaDeEtiquetas()
        {
            return Task.FromResult(Enumerable.Empty<EtiquetaConfiguracaoConversao>());
        }
    }
}
