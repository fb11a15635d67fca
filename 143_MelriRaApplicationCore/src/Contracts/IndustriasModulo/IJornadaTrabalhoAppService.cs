/*
 * Declares a save and a read for JornadaTrabalhoDto, both scoped by user identity. Unlike the
 * EncargoSocial and MaoObra contracts, Salvar here returns the resulting DTO.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Industrias.JornadasTrabalho;

namespace MelriRa.Application.Core.Contracts.IndustriasModulo
{
    public interface IJornadaTrabalhoAppService
    {
        Task<JornadaTrabalhoDto> Salvar(JornadaTrabalhoDto dto, IUsuarioIdentity usuarioIdentity);
        Task<JornadaTrabalhoDto> Obter(IUsuarioIdentity usuarioIdentity);
    }
}
