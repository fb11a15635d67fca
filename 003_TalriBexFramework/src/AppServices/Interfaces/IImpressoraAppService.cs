/*
 * Declares an asynchronous call returning a sequence of ImpressoraConversao items from the
 * Impressoras models.
 */
using TalriBex.Framework.Models.Cadastros.Impressoras;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IImpressoraAppService
    {
        Task<IEnumerable<ImpressoraConversao>> ObterListaDeImpressoras();
    }
}
