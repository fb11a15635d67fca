/*
 * Async factory: callers await CriarApi to obtain an ApiParametrizaSoftService instead of
 * constructing one themselves.
 */
using MelriRa.Infrastructure.Crosscutting.Service.ParametrizaSoft;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IParametrizaSoftClientService
    {
        Task<ApiParametrizaSoftService> CriarApi();
    }
}
