/*
 * Declares the async ticket operations for mobile clients, all returning ApiData. Tickets are read
 * per panel number, concluded or added through DTOs, removed in bulk by ExcluirTodas, and listed
 * as the latest entries for a panel.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface ISenhaMobileAppService
    {
        Task<ApiData<SenhaMobileDto>> ObterSenha(string numeroPainel, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<bool>> Concluir(SenhaMobileDto dto, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<string>> Adicionar(AdicionarSenhaDto adicionarSenhaDto, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<bool>> ExcluirTodas(IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// numeroRegistros is a string, not a number, and unlike the other four members this call
        /// takes no IUsuarioIdentity.
        /// </summary>
        Task<ApiData<IEnumerable<SenhaMobileDto>>> ObterUltimasSenhas(string numeroPainel, string numeroRegistros);
    }
}
