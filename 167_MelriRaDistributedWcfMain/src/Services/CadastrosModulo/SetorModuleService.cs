/*
 * Publishes SetorDto add, activate, deactivate and paged search as WCF operations, each a one-line
 * await on ISetorAppService that passes the caller's DTO or search terms through untouched. The
 * class lists the combined IEntityAdicionarAtivarDesativarService contract alongside the separate
 * IAdicionar, IAtivar and IDesativar aliases, all closed over SetorDto. Each instance serves one
 * call and holds only the injected application service.
 */
using System;
using System.Security.Permissions;
using System.ServiceModel;
using MelriRa.Application.Main.Dto.Cadastros.Setor;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using IAdicionar = MelriRa.Distributed.Wcf.Main.Contracts.IAdicionar<MelriRa.Application.Main.Dto.Cadastros.Setor.SetorDto>;
using IAtivar = MelriRa.Distributed.Wcf.Main.Contracts.IAtivar<MelriRa.Application.Main.Dto.Cadastros.Setor.SetorDto>;
using IDesativar = MelriRa.Distributed.Wcf.Main.Contracts.IDesativar<MelriRa.Application.Main.Dto.Cadastros.Setor.SetorDto>;
using IEntityAdicionarAtivarDesativarService = MelriRa.Distributed.Wcf.Main.Contracts.IEntityAdicionarAtivarDesativarService<MelriRa.Application.Main.Dto.Cadastros.Setor.SetorDto>;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [ProtectedAttribute]
    public class SetorModuleService: ISetorModuleService, IEntityAdicionarAtivarDesativarService, IAdicionar, IPesquisarAtivos, IPesquisarInativos, IDesativar, IAtivar
    {
        private readonly ISetorAppService _setorAppService;

        /// <summary>
        /// The constructor stores the application service without a null check, so a missing
        /// dependency shows up only when an operation calls through the field.
        /// </summary>
        public SetorModuleService(ISetorAppService setorAppService)
        {
            _setorAppService = setorAppService;
        }

        /// <summary>
        /// Adding demands Modulo 13 with Direito 2, the only Direito 2 in this class. The searches
        /// use 1, and activate and deactivate both use 3.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 13, Direito = 2)]
        public async Task<SetorDto> AdicionarAsync(SetorDto setorDto)
        {
            return await _setorAppService.Adicionar(setorDto);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 13, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(String informacao, Int16 pagina, Int16 tamanho)
        {
            // Active and inactive searches take the same three arguments and differ only in which
            // app-service method they call.
            return await _setorAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 13, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(String informacao, Int16 pagina, Int16 tamanho)
        {
            return await _setorAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        /// <summary>
        /// Desativar and Ativar take and return a whole DTO, so the caller gets back the DTO the
        /// application service returns, not the one it sent.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 13, Direito = 3)]
        public async Task<SetorDto> DesativarAsync(SetorDto dto)
        {
            return await _setorAppService.Desativar(dto);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 13, Direito = 3)]
        public async Task<SetorDto> AtivarAsync(SetorDto dto)
        {
            return await _setorAppService.Ativar(dto);
        }
    }
}
