/*
 * Declares a single parameterless async call that returns no value.
 */
using System.Threading.Tasks;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarEmitenteService
    {
        Task AtualizarRegimeTributarioEmitente();
    }
}
