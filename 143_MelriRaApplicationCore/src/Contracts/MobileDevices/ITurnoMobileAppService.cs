/*
 * Declares the shift operations for mobile clients, each taking an IUsuarioIdentity and returning
 * ApiData. Opening and closing are async and exchange a TurnoMobileDto, while the open shift is
 * read synchronously. The print, supply and withdrawal members are synchronous and return an
 * Impressao.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface ITurnoMobileAppService
    {
        ApiData<TurnoMobileDto> ObterTurnoAberto(IUsuarioIdentity usuarioIdentity);
        Task<ApiData<TurnoMobileDto>> AbrirTurno(TurnoMobileDto dto, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<TurnoMobileDto>> FecharTurno(TurnoMobileDto dto, IUsuarioIdentity usuarioIdentity);
        ApiData<Impressao> ObterImpresso(TurnoMobileImpressaoDto dto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes the same TurnoSuprimentoMobileDto as ImprimirSuprimento, and both return an
        /// Impressao.
        /// </summary>
        ApiData<Impressao> RegistrarSuprimento(TurnoSuprimentoMobileDto suprimento, IUsuarioIdentity usuarioIdentity);
        ApiData<Impressao> ImprimirSuprimento(TurnoSuprimentoMobileDto suprimento, IUsuarioIdentity usuarioIdentity);
        ApiData<Impressao> RegistrarSangria(TurnoSangriaMobileDto sangria, IUsuarioIdentity usuarioIdentity);
    }
}
