/*
 * Sends an InutilizacaoDto asynchronously and returns an InutilizacaoDto as the result.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Inutilizacoes;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IInutilizacaoClientService
    {
        Task<InutilizacaoDto> InutilizarAsync(InutilizacaoDto inutilizacaoDto);
    }
}
