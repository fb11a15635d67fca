/*
 * Declares an asynchronous step that runs an initialization script, parameterized by a system-type
 * string.
 */
using System.Threading.Tasks;

namespace TalriBex.ServicesSic.Services.Interfaces
{
    public interface IInicializacaoService
    {
        Task ExecutarScriptInicializacao(string tipoSistema);
    }
}
