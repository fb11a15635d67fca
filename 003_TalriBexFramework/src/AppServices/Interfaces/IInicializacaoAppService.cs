/*
 * Declares ExecutarScriptInicializacao, which takes a tipoSistema string just as
 * ExecutarScriptFinalizacao does.
 */
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IInicializacaoAppService
    {
        Task ExecutarScriptInicializacao(string tipoSistema);
    }
}
