/*
 * Declares ExecutarScriptFinalizacao, an asynchronous action that takes a tipoSistema string.
 */
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IFinalizacaoAppService
    {
        Task ExecutarScriptFinalizacao(string tipoSistema);
    }
}
