/*
 * Asynchronous contract that runs an initialization script for the given system type.
 */
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface IInicializacaoService
    {
        Task ExecutarScriptInicializacao(string tipoSistema);
    }
}
