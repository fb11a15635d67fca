/*
 * Declares a single async member that returns a SimuladorCustoDto for the caller's identity, with
 * the boolean validar as its only other input.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Industrias.SimuladoresCusto;

namespace MelriRa.Application.Core.Contracts.IndustriasModulo
{
    public interface ISimuladorCustoAppService
    {
        Task<SimuladorCustoDto> Obter(bool validar, IUsuarioIdentity usuarioIdentity);
    }
}
