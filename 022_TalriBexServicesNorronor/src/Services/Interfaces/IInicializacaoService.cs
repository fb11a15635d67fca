/*
 * Contract for running an initialization script chosen by a system type text.
 */
using System.Threading.Tasks;

namespace TalriBex.ServicesNorronor.Services.Interfaces
{
    public interface IInicializacaoService
    {
        Task ExecutarScriptInicializacao(string tipoSistema);
    }
}
