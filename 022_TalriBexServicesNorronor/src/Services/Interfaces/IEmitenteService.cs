/*
 * Contract for loading the issuer record asynchronously.
 */
using TalriBex.ServicesNorronor.Objects.Pessoas;
using System.Threading.Tasks;

namespace TalriBex.ServicesNorronor.Services.Interfaces
{
    public interface IEmitenteService
    {
        Task<TEmitente> ObterEmitente();
    }
}
