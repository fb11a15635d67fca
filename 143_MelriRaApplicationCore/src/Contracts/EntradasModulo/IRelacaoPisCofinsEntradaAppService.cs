/*
 * Declares a two-member contract: a synchronous parameterless read of a RelacaoPisCofinsEntradaDto
 * and an asynchronous save that returns the DTO.
 */
using MelriRa.Application.Main.Dto.Entradas.RelacoesPisCofinsEntrada;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.EntradasModulo
{
    public interface IRelacaoPisCofinsEntradaAppService
    {
        RelacaoPisCofinsEntradaDto ObterRelacaoPisCofinsEntrada();
        Task<RelacaoPisCofinsEntradaDto> Salvar(RelacaoPisCofinsEntradaDto dto);
    }
}
