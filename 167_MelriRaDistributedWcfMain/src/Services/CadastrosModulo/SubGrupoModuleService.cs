/*
 * Offers SubGrupoDto search and a product/service DTO update over WCF by reusing IGrupoAppService
 * through its subgroup-specific methods. Both operations demand Modulo 3 with Direito 1. The
 * injected IUsuarioIdentity is never read here; it is passed unchanged to the application service
 * on the update path.
 */
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using IAtualizarDtoComProdutoServicoService = MelriRa.Distributed.Wcf.Main.Contracts.IAtualizarDtoComProdutoServicoService<MelriRa.Application.Main.Dto.Cadastros.Grupos.SubGrupoDto>;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [ProtectedAttribute]
    public class SubGrupoModuleService : ISubGrupoModuleService, IPesquisarAtivos, IAtualizarDtoComProdutoServicoService
    {
        private readonly IGrupoAppService _grupoAppService;
        /// <summary>
        /// This field is used only to forward to AtualizarDtoComProdutoServico, and the search path
        /// does not touch it.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public SubGrupoModuleService(IGrupoAppService grupoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _grupoAppService = grupoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 3, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // The search calls PesquisarSubGrupoAtivos on the group service, not a group-level
            // search, even though the dependency is IGrupoAppService.
            return await _grupoAppService.PesquisarSubGrupoAtivos(informacao, pagina, tamanho);
        }

        /// <summary>
        /// This operation updates a DTO but uses the same Direito 1 as the search, unlike the
        /// update operations in the other services here, which demand Direito 3.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 3, Direito = 1)]
        public async Task<SubGrupoDto> AtualizarDtoComProdutoServicoAsync(SubGrupoDto dto)
        {
            return await _grupoAppService.AtualizarDtoComProdutoServico(dto, _usuarioIdentity);
        }
    }
}
