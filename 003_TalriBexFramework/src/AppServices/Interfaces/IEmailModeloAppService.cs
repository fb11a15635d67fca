/*
 * Declares an asynchronous call returning a sequence of EmailModeloConversao items from
 * Configuracoes.
 */
using TalriBex.Framework.Models.Configuracoes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IEmailModeloAppService
    {
        Task<IEnumerable<EmailModeloConversao>> ObterListaDeEmailModelos();
    }
}
