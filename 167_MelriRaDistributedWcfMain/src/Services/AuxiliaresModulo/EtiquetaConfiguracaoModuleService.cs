/*
 * Exposes the label-configuration module over WCF as an awaiting pass-through to the injected
 * application service, attaching the caller's identity to every call. Add, update and both
 * searches declare a demand on ConfiguracaoEtiqueta with the matching right, while ObterDtoAsync
 * declares none. The identity is the last argument for add and update, but the first for both
 * searches and for ObterDtoAsync.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Modules;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using Direitos = MelriRa.Infrastructure.Crosscutting.Enum.Direitos;
using Modules = MelriRa.Infrastructure.Crosscutting.Enum.Module;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class EtiquetaConfiguracaoModuleService : IEtiquetaConfiguracaoModuleService
    {
        private readonly IEtiquetaConfiguracaoAppService _etiquetaConfiguracaoAppService;
        /// <summary>
        /// Passed to all five application-service calls.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public EtiquetaConfiguracaoModuleService(IEtiquetaConfiguracaoAppService etiquetaConfiguracaoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _etiquetaConfiguracaoAppService = etiquetaConfiguracaoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.ConfiguracaoEtiqueta, Direito = (int)Direitos.Atualizar)]
        public async Task<EtiquetaConfiguracaoDto> AtualizarAsync(EtiquetaConfiguracaoDto dto)
        {
            // The updated DTO from the application service is returned as received.
            return await _etiquetaConfiguracaoAppService.Atualizar(dto, _usuarioIdentity);
        }

        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.ConfiguracaoEtiqueta, Direito = (int)Direitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // The identity comes before the search text. The pagina and tamanho values are shorts
            // and are forwarded unchecked.
            return await _etiquetaConfiguracaoAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.ConfiguracaoEtiqueta, Direito = (int)Direitos.Adicionar)]
        public async Task<EtiquetaConfiguracaoDto> AdicionarAsync(EtiquetaConfiguracaoDto dto)
        {
            return await _etiquetaConfiguracaoAppService.Adicionar(dto, _usuarioIdentity);
        }

        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.ConfiguracaoEtiqueta, Direito = (int)Direitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _etiquetaConfiguracaoAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// Declares no permission demand. It returns every configuration the application service
        /// yields for this identity, with no paging parameters.
        /// </summary>
        public async Task<IEnumerable<EtiquetaConfiguracaoDto>> ObterDtoAsync()
        {
            return await _etiquetaConfiguracaoAppService.ObterDto(_usuarioIdentity);
        }
    }
}
