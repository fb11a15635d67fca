/*
 * Declares an asynchronous call returning a sequence of EtiquetaConfiguracaoConversao items from
 * the Etiquetas models.
 */
using TalriBex.Framework.Models.Etiquetas;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IEtiquetaConfiguracaoAppService
    {
        Task<IEnumerable<EtiquetaConfiguracaoConversao>> ObterListaDeEtiquetas();
    }
}
