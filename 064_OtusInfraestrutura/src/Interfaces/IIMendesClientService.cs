/*
 * Factory contract whose CriarApi returns an ApiIMendesService.
 */
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IIMendesClientService
    {
        ApiIMendesService CriarApi();
    }
}
