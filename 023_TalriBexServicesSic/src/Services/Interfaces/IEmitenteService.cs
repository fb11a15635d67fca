/*
 * Asynchronously loads the single Emitente record with its Ljc_tipotribut value.
 */
using System.Threading.Tasks;
using TalriBex.ServicesSic.Objects.Pessoas;

namespace TalriBex.ServicesSic.Services.Interfaces
{
    public interface IEmitenteService
    {
        Task<Emitente> ObterEmitente();
    }
}
