/*
 * Contract for asynchronously running an initialization script, given a system-type string.
 */
using System.Threading.Tasks;

namespace TalriBex.ServiceRalnora.Services.Interfaces
{
    public interface IInicializacaoService
    {
        Task ExecutarScriptInicializacao(string tipoSistema);
    }
}
