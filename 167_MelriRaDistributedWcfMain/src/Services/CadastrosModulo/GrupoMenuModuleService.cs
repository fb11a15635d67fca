/*
 * Exposes create, update and search operations for GrupoMenuRapidoDto records as WCF calls. Each
 * one forwards straight to IGrupoMenuAppService and returns its result unchanged. A new instance
 * serves every call, so the stored app service and identity belong to a single request. Every
 * operation carries a PermissaoAttribute demand on the GrupoMenu module. AtualizarDtoAsync is the
 * only one that forwards the caller's identity.
 */
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Application.Main.Dto.Filiais;
using MelriRa.Application.Main.Dto.PessoasGerencial;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler, Protected]
    public class GrupoMenuModuleService :  IGrupoMenuModuleService
    {
        private readonly IGrupoMenuAppService _grupoMenuAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public GrupoMenuModuleService(IGrupoMenuAppService grupoMenuAppService, IUsuarioIdentity usuarioIdentity)
        {
            _grupoMenuAppService = grupoMenuAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Adding needs the Inserir right, and the DTO returned by the app service goes back to the
        /// client.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.GrupoMenu, Direito = Direitos.Inserir)]
        public async Task<GrupoMenuRapidoDto> AdicionarAsync(GrupoMenuRapidoDto dto)
        {
            return  await _grupoMenuAppService.Adicionar(dto);
        }

        /// <summary>
        /// Active and inactive searches both take a PesquisaDto and return a PaginaEntityDto page.
        /// Neither passes the identity.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.GrupoMenu, Direito = Direitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(PesquisaDto pesquisa)
        {
            return await _grupoMenuAppService.PesquisarAtivos(pesquisa); 
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.GrupoMenu, Direito = Direitos.Alterar)]
        public async Task<GrupoMenuRapidoDto> AtualizarAsync(GrupoMenuRapidoDto dto)
        {
            return await _grupoMenuAppService.Atualizar(dto);
        }

        /// <summary>
        /// This returns a DTO from AtualizarDto yet demands only Pesquisar, not Alterar. The
        /// identity goes to the app service ahead of the DTO.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.GrupoMenu, Direito = Direitos.Pesquisar)]
        public async Task<GrupoMenuRapidoDto> AtualizarDtoAsync(GrupoMenuRapidoDto dto)
        {
            return await _grupoMenuAppService.AtualizarDto(_usuarioIdentity ,dto);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.GrupoMenu, Direito = Direitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(PesquisaDto pesquisa)
        {
            return await _grupoMenuAppService.PesquisarInativos(pesquisa);
        }


        /// <summary>
        /// ObterDto takes no input and requires Inserir, the same right as AdicionarAsync.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = Modulos.GrupoMenu, Direito = Direitos.Inserir)]
        public async Task<GrupoMenuRapidoDto> ObterDtoAsync()
        {
            return await _grupoMenuAppService.ObterDto();
        }
    }
}
