/*
 * Asynchronous contract that loads the single Emitente record.
 */
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface IEmitenteService
    {
        Task<Emitente> ObterEmitente();
    }
}
