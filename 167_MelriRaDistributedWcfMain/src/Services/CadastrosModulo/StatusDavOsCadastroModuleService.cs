/*
 * Serves StatusDavOsCadastroDto records over WCF by delegating add, update, paged search, two list
 * reads and a WhatsApp-automation update to IStatusDavOsCadastroAppService. Unlike the sibling
 * module services, no method here carries a PermissaoAttribute and System.Security.Permissions is
 * not imported, so the class-level attributes are the only ones present. The async operations
 * await the app service, while Obter and ObterCadastrados are synchronous and hand back its
 * sequences directly.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using IAdicionar = MelriRa.Distributed.Wcf.Main.Contracts.IAdicionar<MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros.StatusDavOsCadastroDto>;
using IAtualizar = MelriRa.Distributed.Wcf.Main.Contracts.IAtualizar<MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros.StatusDavOsCadastroDto>;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [ProtectedAttribute]
    public class StatusDavOsCadastroModuleService: IStatusDavOsCadastroModuleService, IAdicionar, IAtualizar, IPesquisarAtivos, IPesquisarInativos
    {
        private readonly IStatusDavOsCadastroAppService _statusDavOsCadastroAppService;

        public StatusDavOsCadastroModuleService(IStatusDavOsCadastroAppService statusDavOsCadastroAppService)
        {
            _statusDavOsCadastroAppService = statusDavOsCadastroAppService;
        }

        /// <summary>
        /// Adicionar and Atualizar implement the IAdicionar and IAtualizar aliases over
        /// StatusDavOsCadastroDto, so their signatures must keep matching those contracts.
        /// </summary>
        public async Task<StatusDavOsCadastroDto> AdicionarAsync(StatusDavOsCadastroDto statusDavOsCadastroDto)
        {
            return await _statusDavOsCadastroAppService.Adicionar(statusDavOsCadastroDto);
        }

        public async Task<StatusDavOsCadastroDto> AtualizarAsync(StatusDavOsCadastroDto statusDavOsCadastroDto)
        {
            return await _statusDavOsCadastroAppService.Atualizar(statusDavOsCadastroDto);
        }

        /// <summary>
        /// Paging values arrive as Int16 and are forwarded without range checks, leaving zero or
        /// negative pages to the application service.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(String informacao, Int16 pagina, Int16 tamanho)
        {
            return await _statusDavOsCadastroAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        public async Task<PaginaEntityDto> PesquisarInativosAsync(String informacao, Int16 pagina, Int16 tamanho)
        {
            return await _statusDavOsCadastroAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        /// <summary>
        /// Obter and ObterCadastrados differ only in which app-service method they call, and both
        /// return its sequence without copying or filtering it here.
        /// </summary>
        public IEnumerable<StatusDavOsCadastroDto> Obter()
        {
            return _statusDavOsCadastroAppService.Obter();
        }

        public IEnumerable<StatusDavOsCadastroDto> ObterCadastrados()
        {
            return _statusDavOsCadastroAppService.ObterCadastrados();
        }

        /// <summary>
        /// This goes through its own app-service method, AtualizarAutomacaoWhatsApp, rather than
        /// Atualizar, and returns the DTO that method yields.
        /// </summary>
        public async Task<StatusDavOsCadastroDto> AtualizarAutomacaoWhatsAppAsync(StatusDavOsCadastroDto statusDavOsCadastroDto)
        {
            return await _statusDavOsCadastroAppService.AtualizarAutomacaoWhatsApp(statusDavOsCadastroDto);
        }
    }
}
