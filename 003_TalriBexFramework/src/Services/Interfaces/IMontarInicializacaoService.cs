/*
 * Declares one async call, IniciarConversao, that takes a tipoSistema string.
 */
using System.Threading.Tasks;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarInicializacaoService
    {
        Task IniciarConversao(string tipoSistema);
    }
}
