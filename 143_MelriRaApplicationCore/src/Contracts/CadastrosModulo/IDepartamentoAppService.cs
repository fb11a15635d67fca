/*
 * Composes the department service from the inherited add, activate, deactivate and active/inactive
 * search contracts, and adds two paged queries that return ApiData-wrapped lists of
 * DepartamentoMobileDto.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Departamento;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IDepartamentoAppService : IEntityAdicionarAtivarDesativarService<DepartamentoDto>, IAdicionarAppService<DepartamentoDto>, IPesquisaAtivosAppService, IPesquisaInativosAppService, IDesativarService<DepartamentoDto>, IAtivarService<DepartamentoDto>
    {
        /// <summary>
        /// Paging arguments here are strings, while ObterMobile takes a short and an int plus a
        /// TimeSpan lastTs and no user identity.
        /// </summary>
        Task<ApiData<IEnumerable<DepartamentoMobileDto>>> Obter(string pagina, string tamanho, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<IEnumerable<DepartamentoMobileDto>>> ObterMobile(short pagina, int registros, TimeSpan lastTs);
    }
}
