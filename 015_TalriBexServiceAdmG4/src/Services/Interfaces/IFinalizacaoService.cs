/*
 * Asynchronous contract that runs a finalization script for the given system type.
 */
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface IFinalizacaoService
    {
        Task ExecutarScriptFinalizacao(string tipoSistema);
    }
}
